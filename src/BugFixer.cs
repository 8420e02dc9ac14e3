/*
 * Lifts any Player or PlayerWithSuperPowers that enters this trigger by 0.5 units on y, keeping x
 * and z.
 */
using UnityEngine;

public class BugFixer : MonoBehaviour {
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "PlayerWithSuperPowers" || other.gameObject.tag == "Player") {
			other.gameObject.transform.position = new Vector3(other.gameObject.transform.position.x,other.gameObject.transform.position.y +0.5f, other.gameObject.transform.position.z);
		}
		    
	}
}
