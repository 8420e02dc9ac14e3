/*
 * Flips world gravity when a player or Brocken-tagged object enters the trigger, and toggles
 * between two modes: player gravity flags, block rotation and the animator state.
 */
using UnityEngine;

public class Magnet : MonoBehaviour { 
 public Animator anim;

	private GameObject lastHitObj=null;

private bool normal=true;
	void OnTriggerEnter(Collider other) 
	{
		
		if (other.gameObject.tag == "Player" || other.gameObject.tag == "PlayerToKill"|| other.gameObject.tag == "PlayerWithSuperPowers" || other.gameObject.tag == "Brocken") {

			// lastHitObj stops the same object from flipping gravity again while it stays inside;
			// OnTriggerExit clears it.
			if (lastHitObj != other.gameObject) {
				lastHitObj = other.gameObject;
				// Negating the global gravity vector affects every rigidbody in the scene, and a
				// second flip restores it.
				Physics.gravity *= -1;

				GetComponent<AudioSource>().Play ();	


			   // normal records the active mode; only Player-tagged objects get their flag set
			   // here, not PlayerToKill or PlayerWithSuperPowers ones.
			   if (normal) {
			
				   GameObject[] players = GameObject.FindGameObjectsWithTag ("Player");
				   foreach (GameObject player in players) {
 					player.GetComponent<PlayerMove>().normalGravity = false;

				   }
				
				   GameObject[] blocks = GameObject.FindGameObjectsWithTag ("Brocken");
				   foreach (GameObject block in blocks) {
					
					block.transform.eulerAngles = new Vector3 (0f, 0f, 180f);
	
				   }
				
				   anim.SetInteger ("Anim", 1);

				   normal = false;

			   } else {
				
				   GameObject[] players = GameObject.FindGameObjectsWithTag ("Player");
				   foreach (GameObject player in players) {
 					player.GetComponent<PlayerMove>().normalGravity = true;

 				}
				
				   GameObject[] blocks = GameObject.FindGameObjectsWithTag ("Brocken");
				   foreach (GameObject block in blocks) {

					   block.transform.eulerAngles = new Vector3 (0f, 0f, 0f);
				
				   }
				
				   anim.SetInteger ("Anim", 0);

				   normal = true;
			   }
			}
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if (other.gameObject == lastHitObj)
			lastHitObj = null;
	}
}
