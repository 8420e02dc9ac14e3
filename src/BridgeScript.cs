/*
 * Counts Brocken and PlayerToKill colliders inside its trigger. Once two or more are inside
 * together, it swaps itself for destroyedBridge.
 */
using UnityEngine;

public class BridgeScript : MonoBehaviour {
	private int counter;
	public GameObject destroyedBridge;
	// Use this for initialization
	void Start () {
		counter = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// Checked each frame, so the swap comes in the frame after the second entry.
		if (counter > 1) {
			Instantiate(destroyedBridge, transform.position, transform.rotation);
			Destroy(gameObject);
		}
	
	}
	void OnTriggerEnter(Collider other) {
	    if (other.gameObject.tag == "Brocken" || other.gameObject.tag == "PlayerToKill") {
		    
			counter++;
			
		}
	}
	void OnTriggerExit(Collider other) {
		if (other.gameObject.tag == "Brocken" || other.gameObject.tag == "PlayerToKill") {
			counter--;
		}
	}
}
