/*
 * Spawns shooter prefabs without end at random positions. In menu mode, shooter and shooter2
 * alternate with random waits. Otherwise one of four shooters is picked every four seconds. Each
 * coroutine starts a fresh copy of itself as its last step, so spawning goes on while this object
 * lives.
 */
using UnityEngine;
using System.Collections;

public class Beta : MonoBehaviour {
	public bool isMainMenu;
	public GameObject shooter;
	public GameObject shooter2;
	public GameObject shooter3;
	public GameObject shooter4;
	public int number;
	// Use this for initialization
	void Start () {
		if (!isMainMenu)
			StartCoroutine (BuildlevelNormal ());
		else
			StartCoroutine (MainMenu ());
	}
	IEnumerator MainMenu () {
		// Random.Range with ints excludes the upper bound, so each wait is a whole 1 to 24
		// seconds.
		yield return new WaitForSeconds(Random.Range(1,25));
		Instantiate (shooter, new Vector3(Random.Range(-10.0f,10.0f), Random.Range(1.0f,10f), -1f), transform.rotation);
		yield return new WaitForSeconds(Random.Range(1,25));
		Instantiate (shooter2, new Vector3(Random.Range(-10.0f,10.0f), Random.Range(1.0f,10f), -1f), transform.rotation);
		StartCoroutine (MainMenu ());
	}	
	IEnumerator BuildlevelNormal(){
		yield return new WaitForSeconds (4);
		// The integer range gives 1 to 4 inclusive, so each branch is equally likely. The public
		// number keeps the last pick.
		number = Random.Range (1, 5);
		if (number == 1) {
			Instantiate (shooter, new Vector3(Random.Range(-7.0f,7.0f), Random.Range(1.0f,8.0f), 0), transform.rotation);
		} else if (number == 2) {
			Instantiate (shooter2, new Vector3(Random.Range(-7.0f,7.0f), Random.Range(1.0f,8.0f), 0), transform.rotation);
		} else if (number == 3) {
			Instantiate (shooter3, new Vector3(Random.Range(-7.0f,7.0f), Random.Range(1.0f,8.0f), 0), transform.rotation);
		} else if (number == 4) {
			Instantiate (shooter4, new Vector3(Random.Range(-7.0f,7.0f), Random.Range(1.0f,8.0f), 0), transform.rotation);
		}
		StartCoroutine (BuildlevelNormal ());
	}	

}
