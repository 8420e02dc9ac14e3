/*
 * Rotates this object toward a tagged player, fires the bullet prefab from the spawn point at
 * random intervals and, when canBePicked is set, acts as a pickup. Start prefers an object tagged
 * "Player", while Update, once the target is gone, looks for "PlayerWithSuperPowers" first. On
 * pickup, the touching player is replaced by newPlayerWithGun at the same pose, with four
 * PlayerMove fields carried over.
 */
using UnityEngine;
using System.Collections;

public class ShooterScript : MonoBehaviour {

    public float shootCoolDown = 3f;
    /// <summary>
    /// Stays null until a tagged object is found, and Update retries the search every frame while
    /// it is null.
    /// </summary>
    private Transform target;
	public float rotationSpeed;
	public Transform myTransform;
	public GameObject spawn;
	public GameObject bullet;
	public bool canBePicked;
	public GameObject newPlayerWithGun;

	/// <summary>
	/// Cleared on the first pickup so that a second trigger contact cannot spawn another player
	/// before the deferred Destroy calls take effect.
	/// </summary>
	private bool canChange=true;

	void Start(){
		GameObject player = GameObject.FindGameObjectWithTag ("Player");

		if (player != null) {
			target = player.transform;
		}

		GameObject superPlayer = GameObject.FindGameObjectWithTag ("PlayerWithSuperPowers");

		if (target == null && superPlayer != null) {
			target = superPlayer.transform;
		}

		myTransform = transform; //Caching the transform for faster performance.
	    StartCoroutine(Shoot());
	}

	void Update () {
		
		if (target == null) {
			
			GameObject superPlayer = GameObject.FindGameObjectWithTag ("PlayerWithSuperPowers");
			if(superPlayer != null)
				target = superPlayer.transform;
		}
		
		if (target == null) {
			
			GameObject player = GameObject.FindGameObjectWithTag ("Player");
			if(player != null)
				target = player.transform;
		} else {
			// Moves a fraction of the remaining angle each frame; with rotationSpeed 2 at 60 fps,
			// t is about 0.033, so the turn eases in.
			myTransform.rotation = Quaternion.Slerp (myTransform.rotation,
			                                         Quaternion.LookRotation(target.position - myTransform.position), rotationSpeed * Time.deltaTime);
		}
	}

	void OnTriggerEnter(Collider other){
		if (canBePicked == true && other.gameObject.GetComponent<PlayerMove> () != null && canChange==true) {
			canChange=false;
			Transform pos = other.gameObject.transform;
			bool dontUsePortal = other.gameObject.GetComponent<PlayerMove>().dontUsePortal;
			bool canBePlayed = other.gameObject.GetComponent<PlayerMove>().CanBePlayed;
			int reihenfolgeBei3 = other.gameObject.GetComponent<PlayerMove>().ReihenfolgeBei3;
			bool are3 = other.gameObject.GetComponent<PlayerMove>().are3;
			// Destroy is deferred to the end of the frame, so pos still gives the old position and
			// rotation for Instantiate below.
			Destroy (other.gameObject);
			GameObject playerWithGun = Instantiate (newPlayerWithGun, pos.position, pos.rotation) as GameObject;
			playerWithGun.GetComponent<PlayerMove>().dontUsePortal = dontUsePortal;
			playerWithGun.GetComponent<PlayerMove>().CanBePlayed= canBePlayed;
			playerWithGun.GetComponent<PlayerMove>().ReihenfolgeBei3 = reihenfolgeBei3;
			playerWithGun.GetComponent<PlayerMove>().are3=are3;
			// Removing the pickup also stops its Shoot coroutine chain.
			Destroy(transform.gameObject);
		}
	}

	IEnumerator Shoot()
	{
		// Waits between shootCoolDown and twice that value; with 3 this is 3 to 6 seconds.
		yield return new WaitForSeconds(Random.Range(shootCoolDown, shootCoolDown*2f));
		Instantiate (bullet, spawn.transform.position, spawn.transform.rotation);
		// Each shot starts a fresh coroutine, so firing repeats until the object is disabled or
		// destroyed.
		StartCoroutine(Shoot());
	}
}
