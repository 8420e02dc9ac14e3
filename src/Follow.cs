/*
 * Steers a homing object toward a Player-tagged object, or else one tagged PlayerWithSuperPowers,
 * and destroys it once that target is gone. On trigger contact it either destroys the player it
 * reaches or explodes. Exploding knocks out a Shooter it hits and slows every Missile-tagged
 * object to speed 5.
 */
using UnityEngine;
using System.Collections;

public class Follow : MonoBehaviour {

	
	Transform target = null;
	
	public float moveSpeed;
	public float rotationSpeed;
	public bool canMove = true;
	public Transform myTransform;
	
	public GameObject hit;
	int hits;
	public GameObject elektro;
	public GameObject explosion;
	public GameObject ShooterDown;
	public bool dontChangePos;
	
	// Use this for initialization
	void Start () {
		
		// The target is chosen once here, so a player spawned later is never picked up.
		GameObject player = GameObject.FindGameObjectWithTag ("Player");
		
		if (player != null) {
			target = player.transform;
		}
		
		GameObject superPlayer = GameObject.FindGameObjectWithTag ("PlayerWithSuperPowers");
		
		if (target == null && superPlayer != null) {
			target = superPlayer.transform;
		}
		
		
		
		myTransform = this.transform;
		
	}
	
	// Update is called once per frame
	void Update () {
		// Unity's null check is also true for destroyed objects, so the missile removes itself
		// after its target dies.
		if (target == null) {
			Destroy (gameObject);
		} else {
			if(canMove)
			{
				// rotationSpeed times frame time is the Slerp fraction, so the missile eases
				// toward the target rather than snapping to it.
				myTransform.rotation = Quaternion.Slerp(myTransform.rotation,  Quaternion.LookRotation(target.position - myTransform.position), rotationSpeed*Time.deltaTime);
				if (!dontChangePos) {
					myTransform.position +=  myTransform.forward * moveSpeed * Time.deltaTime;
				}
			}
		}	
		
	}
	void OnTriggerEnter (Collider other)
	{		
		// The missile is not destroyed here; if the hit player was its target, Update removes it
		// next frame. hits stops a second player contact from repeating this and sends it to the
		// explosion branch instead.
		if ((other.gameObject.tag == "Player" || other.gameObject.tag == "PlayerWithSuperPowers") && hits == 0) {
			hits = 1;
			Instantiate(hit,other.gameObject.transform.position,other.gameObject.transform.rotation);
			Destroy(other.gameObject);
		}else if (canMove && other.gameObject.tag != "Laser" && other.gameObject.tag != "BackGround") {
			if(other.gameObject.tag == "Shooter")
			{
				Instantiate(ShooterDown,other.transform.position,other.transform.rotation);
				Destroy(other.gameObject);
			}
			hits = 1;
			canMove = false;
			ResetMissileSpeed();
			// Retagged BackGround so other missiles' checks ignore it before Destroy takes effect.
			gameObject.tag = "BackGround";
			Instantiate(explosion,transform.position,transform.rotation);
			Destroy(gameObject);
		}		
	}
	void ResetMissileSpeed()
	{
		GameObject[] missiles = GameObject.FindGameObjectsWithTag ("Missile");
		if (missiles.Length != 0) {
			foreach(GameObject missile in missiles)
			{
				// Every Missile-tagged object must carry Follow.
				missile.GetComponent<Follow>().moveSpeed = 5;
			}
		}
	}
	IEnumerator Wait() { 
		yield return new WaitForSeconds (4);
		Destroy (gameObject);
	}

	
}
