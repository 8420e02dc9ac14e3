/*
 * Turns on the main camera's fisheye at strength 1 on start and, in scene build index 4, stops the
 * TimeCounter, which then shows its failure screen.
 */
using UnityEngine;

public class TestKammerTot : MonoBehaviour {

	void Start () {
		Camera.main.gameObject.GetComponent<UnityStandardAssets.ImageEffects.Fisheye>().enabled=true;
		Camera.main.GetComponent<UnityStandardAssets.ImageEffects.Fisheye>().strengthX=1;
		Camera.main.GetComponent<UnityStandardAssets.ImageEffects.Fisheye>().strengthY=1;

		if (Application.loadedLevel == 4) {
			GameObject.FindGameObjectWithTag("Timer").GetComponent<TimeCounter>().count=false;
		}
	}
}
