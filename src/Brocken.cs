/*
 * Tracks by trigger contact whether the object is grounded and touching the Player, and a Sphere
 * adds drag. Update plays the sound while it moves on the ground against the Player, and turns the
 * spikes on with heavier mass while it moves vertically.
 */
using UnityEngine;

public class Brocken : MonoBehaviour {
	public GameObject spikes;
	private Rigidbody rb;
	public bool isGrounded, touchesPlayer;
	public AudioSource audio;
	// Use this for initialization
	void Start () {
		rb = GetComponent<Rigidbody>();
	}
	void OnTriggerStay(Collider other) {
		if (other.gameObject.tag == "Player") {
			touchesPlayer = true;
		}
		else if(other.gameObject.tag == "Ground"){
			isGrounded = true;
		}
		if (other.gameObject.tag == "Sphere") {
			GetComponent<Rigidbody> ().drag = 13;
		}
	}
	void OnTriggerExit(Collider other) {
		if (other.gameObject.tag == "Player") {
			touchesPlayer = false;
		}
		if(other.gameObject.tag == "Ground"){
			isGrounded = false;
		}
		if (other.gameObject.tag == "Sphere") {
			GetComponent<Rigidbody> ().drag = 0;
		}
	}
	void Update(){
		if (isGrounded && touchesPlayer && GetComponent<Rigidbody> ().velocity.magnitude > 0.03f && !audio.isPlaying) {
			audio.Play ();
		} else if (!isGrounded ||!touchesPlayer || GetComponent<Rigidbody> ().velocity.magnitude <= 0.03f) {
			audio.Stop();
		}

		if (Input.GetMouseButtonUp(0))
			GetComponent<Rigidbody>().drag = 0;
		
		// A vertical speed above 0.3 either way counts as falling or rising.
		if ( rb.velocity.y < -0.3 || rb.velocity.y > 0.3) {
			spikes.SetActive(true);
			rb.mass = 3;

		} else {
			spikes.SetActive(false);
			rb.mass = 0.5f;
		}
	}

}
