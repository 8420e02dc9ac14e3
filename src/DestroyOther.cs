/*
 * Destroys any object entering its trigger except one tagged PlayerWithSuperPowers, and when
 * destroyself is set removes itself after seven seconds.
 */
using UnityEngine;
using System.Collections;

public class DestroyOther : MonoBehaviour {

	public bool destroyself;
	// Use this for initialization
	void Start () {
		if (destroyself) {
			StartCoroutine(Wait());
		}
	}
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag != "PlayerWithSuperPowers")
		{
			Destroy (other.gameObject);
		}
	}

	IEnumerator Wait() { 
		yield return new WaitForSeconds (7);
		Destroy (gameObject);
	}
}
