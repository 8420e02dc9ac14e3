/*
 * Replaces this object with an uslessObj instance at its own pose when a Useless-tagged object
 * enters.
 */
using UnityEngine;

public class MakeUseless : MonoBehaviour {

public GameObject uslessObj;

void OnTriggerEnter(Collider other) 
{
    
    if (other.gameObject.tag == "Useless")
    {
	Instantiate(uslessObj,transform.position,transform.rotation);
        Destroy(gameObject);
    }
    
}
}
