/*
 * Spawns the deadbody prefab at the pose of any Player or PlayerWithSuperPowers object entering
 * the trigger, then destroys that object.
 */
using UnityEngine;

public class LaserScript : MonoBehaviour {

public GameObject deadbody;

void OnTriggerEnter(Collider other) 
{
    
    if (other.gameObject.tag == "Player" || other.gameObject.tag == "PlayerWithSuperPowers")
    {

       Instantiate(deadbody,other.gameObject.transform.position,other.gameObject.transform.rotation);
        Destroy(other.gameObject);
    }
}

}
