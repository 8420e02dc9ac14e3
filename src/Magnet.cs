using UnityEngine;

public class Magnet : MonoBehaviour { 
 public Animator anim;

	private GameObject lastHitObj=null;

private bool normal=true;
	void OnTriggerEnter(Collider other) 
	{
		
		if (other.gameObject.tag == "Player" || other.gameObject.tag == "PlayerToKill"|| other.gameObject.tag == "PlayerWithSuperPowers" || other.gameObject.tag == "Brocken") {

			if (lastHitObj != other.gameObject) {
				lastHitObj = other.gameObject;
				Physics.gravity *= -1;

				GetComponent<AudioSource>().Play ();	


			   if (normal) {
			
				   GameObject[] targets;
				   targets = GameObject.FindGameObjectsWithTag ("Player");
				   foreach (GameObject target in targets) {
 					target.GetComponent<PlayerMove>().normalGravity = false;

				   }
				
				   GameObject[] targets2;
				   targets2 = GameObject.FindGameObjectsWithTag ("Brocken");
				   foreach (GameObject target in targets2) {
					
					target.transform.eulerAngles = new Vector3 (0f, 0f, 180f);
	
				   }
				
				   anim.SetInteger ("Anim", 1);

				   normal = false;

			   } else {
				
				   GameObject[] targets;
				   targets = GameObject.FindGameObjectsWithTag ("Player");
				   foreach (GameObject target in targets) {
 					target.GetComponent<PlayerMove>().normalGravity = true;

 				}
				
				   GameObject[] targets2;
				   targets2 = GameObject.FindGameObjectsWithTag ("Brocken");
				   foreach (GameObject target in targets2) {

					   target.transform.eulerAngles = new Vector3 (0f, 0f, 0f);
				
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
