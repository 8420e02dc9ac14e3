/*
 * On start, gives the main camera a random blood amount and a fisheye effect. After three seconds
 * it checks for surviving players, and if none remain it fades out and loads the next scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class NextLevel : MonoBehaviour {

public GameObject[] playerAlive;

public GameObject[] playerAlive2;

public GameObject[] playerAlive3;

void Start () {

		Camera.main.GetComponent<BleedBehavior> ().BloodAmount = Random.Range (0.15f, 1.3f);

		Camera.main.gameObject.GetComponent<Fisheye> ().enabled = true;

		Camera.main.GetComponent<Fisheye> ().strengthX = 0.8f;
		
		Camera.main.GetComponent<Fisheye> ().strengthY = 0.8f;

		StartCoroutine (nextLevelNow());

}

IEnumerator nextLevelNow()
{

yield return new WaitForSeconds (3);

		this.playerAlive = GameObject.FindGameObjectsWithTag ("Player");

		this.playerAlive2 = GameObject.FindGameObjectsWithTag ("PlayerToKill");

		this.playerAlive3 = GameObject.FindGameObjectsWithTag ("PlayerWithSuperPowers");
		
// The level advances only when no object has any of the three player tags; otherwise the coroutine
// ends with no further check.
if (this.playerAlive.Length == 0 && this.playerAlive2.Length == 0 && this.playerAlive3.Length == 0)
{

		GameObject alphaObj = GameObject.FindGameObjectWithTag ("Alpha");

		// Waits for the number of seconds BeginFade returns, so the fade finishes before the scene
		// index is incremented.
		float fadeTime = alphaObj.GetComponent<SceneFader> ().BeginFade (1);

		yield return new WaitForSeconds (fadeTime);

		Application.LoadLevel(Application.loadedLevel + 1);
}

}

}
