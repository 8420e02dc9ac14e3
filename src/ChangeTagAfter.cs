/*
 * Moves a spawned shot at 15 units per second along one world direction, coded 0 left, 1 right, 2
 * up, 3 down. A coroutine first makes its collider solid and arms it, then retags it Spikes.
 * Breakable objects end the shot at any time. Once armed, contacts hurt players other than the
 * shooter, push other bodies and end the shot, or turn it on objects in layers 9 to 12.
 */
using UnityEngine;
using System.Collections;

public class ChangeTagAfter : MonoBehaviour {

	bool canBeDestroyed;
	Transform lastObjTouched;
	public int direction;
	public GameObject whoShotIt;
	public GameObject destroyedBrocken;

	// Use this for initialization
	void Start () {
		StartCoroutine (waitAndChange ());
	}
	
	// Update is called once per frame
	void Update () {

		// Any other direction value leaves the shot where it is.
		if (direction == 0) {
			transform.Translate(Vector3.left * Time.deltaTime * 15,Space.World);
		} else if (direction == 1)
		{
			transform.Translate(Vector3.right * Time.deltaTime * 15,Space.World);
		} 

		if(direction == 2)
		{
			transform.Translate(Vector3.up * Time.deltaTime * 15,Space.World);
		} 

		if(direction == 3)
		{
			transform.Translate(Vector3.down * Time.deltaTime * 15,Space.World);
		} 



	}

	void OnTriggerEnter (Collider other)
	{
		// Breakable objects are replaced by destroyedBrocken and end the shot, even before it is
		// armed.
		if (other.gameObject.tag == "Breakable") {
			Instantiate(destroyedBrocken,other.gameObject.transform.position,other.gameObject.transform.rotation);
			Destroy(other.gameObject);
			Destroy(gameObject);
		} else if (canBeDestroyed) {
			// The shooter is excluded; any other player contact makes the shot Spikes at once
			// instead of waiting for the coroutine.
			if ((other.gameObject.tag == "Player" || other.gameObject.tag == "PlayerToKill") && other.gameObject != whoShotIt) {
				gameObject.tag = "Spikes";
			}else if (other.gameObject.layer != 9 && other.gameObject.layer != 10 && other.gameObject.layer != 11 && other.gameObject.layer != 12) {
				
				// Only non-static rigidbodies are pushed, with force 36 along the travel
				// direction.
				if (other.GetComponent<Rigidbody> () != null && !other.gameObject.isStatic) {
					if (direction == 0) {
						other.GetComponent<Rigidbody> ().AddForce (Vector3.left * 36);
					} else if (direction == 1) {
						other.GetComponent<Rigidbody> ().AddForce (Vector3.right * 36);
					} else if (direction == 2) {
						other.GetComponent<Rigidbody> ().AddForce (Vector3.up * 36);	
					} else if (direction == 3) {
						other.GetComponent<Rigidbody> ().AddForce (Vector3.down * 36);	
					}
				}
				// The shot survives player contacts, including PlayerDead, and is destroyed by
				// anything else outside layers 9 to 12.
				if(other.gameObject.tag != "Player" && other.gameObject.tag != "PlayerToKill" && other.gameObject.tag != "PlayerDead")
				{
					Destroy (gameObject);
				}
			} else if (other.gameObject.transform.parent != lastObjTouched) {
				
				// Example: moving left into layer 9 turns the shot down, and any other heading
				// turns it right. Layers 10 to 12 each map one heading to a turn and all others to
				// a second one.
				if (other.gameObject.layer == 9) {
					if (direction == 0) {
						lastObjTouched = other.gameObject.transform.parent;
						direction = 3;
					} else {
						lastObjTouched = other.gameObject.transform.parent;
						direction = 1;
					}
				} else if (other.gameObject.layer == 10) {
					if (direction == 1) {
						lastObjTouched = other.gameObject.transform.parent;
						direction = 3;
					} else {
						lastObjTouched = other.gameObject.transform.parent;
						direction = 0;
					}
				} else if (other.gameObject.layer == 11) {
					if (direction == 1) {
						lastObjTouched = other.gameObject.transform.parent;
						direction = 2;
					} else {
						lastObjTouched = other.gameObject.transform.parent;
						direction = 0;
					}
				} else if (other.gameObject.layer == 12) {
					if (direction == 0) {
						lastObjTouched = other.gameObject.transform.parent;
						direction = 2;
					} else {
						lastObjTouched = other.gameObject.transform.parent;
						direction = 1;
					}
				}
			}
		}
	}

	IEnumerator waitAndChange() { 
		yield return new WaitForSeconds (0.02f);
		// From here trigger callbacks fire only for colliders that are themselves triggers, since
		// this one no longer is.
		GetComponent<BoxCollider>().isTrigger = false;
		canBeDestroyed = true;
		yield return new WaitForSeconds (0.05f);
		// Total delay from spawn to the Spikes tag is 0.07 seconds.
		gameObject.tag = "Spikes";
	}
}
