/*
 * Unmutes this object's audio while a non-Player collider stays in its trigger, and mutes it when
 * one leaves.
 */
using UnityEngine;

public class AudioRunFixBug : MonoBehaviour {
	void OnTriggerStay(Collider other) {
	if (other.gameObject.tag != "Player") {
			GetComponent<AudioSource>().mute = false;
		}
	}
	void OnTriggerExit(Collider other) {
		if(other.gameObject.tag != "Player"){
			GetComponent<AudioSource>().mute = true;
		}
	}
}
