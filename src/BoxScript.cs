/*
 * On Player contact, destroys the Player and replaces this box with a newBox copy at the same
 * pose.
 */
using UnityEngine;

public class BoxScript : MonoBehaviour {
	public GameObject newBox;
	void OnTriggerEnter(Collider other) {	
		if (other.gameObject.tag == "Player") {
		    Destroy(other.gameObject);
			Instantiate(newBox, transform.position, transform.rotation);
			Destroy(gameObject);
		}
	}	
}
