/*
 * When a Player or PlayerWithSuperPowers enters the trigger, leaves a deadbody copy at this pose
 * and destroys wholeObj.
 */
using UnityEngine;

public class BotScript : MonoBehaviour {
	public GameObject wholeObj;
	public GameObject deadbody; 

	void OnTriggerEnter(Collider other) {
	    if (other.gameObject.tag == "Player" || other.gameObject.tag == "PlayerWithSuperPowers") {
			Instantiate(deadbody, transform.position, transform.rotation);
			Destroy(wholeObj);
		}
	}
}
