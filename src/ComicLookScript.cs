/*
 * Keeps a UI toggle in step with the ComicLook preference that CamScript reads. Changing the
 * toggle flips both the preference and the main camera's edge effect.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public class ComicLookScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Any value but -1, including an unset key, counts as on.
		if (PlayerPrefs.GetInt ("ComicLook") != -1) {
			GetComponent<Toggle>().isOn = true;
		} else {
			GetComponent<Toggle>().isOn = false;
		}
	}
	
	public void changeToggle()
	{
		if (PlayerPrefs.GetInt ("ComicLook") != -1) {
			PlayerPrefs.SetInt ("ComicLook",-1);
			Camera.main.GetComponent<EdgeDetection>().enabled = false;
		}else
		{
			PlayerPrefs.SetInt ("ComicLook",1);
			Camera.main.GetComponent<EdgeDetection>().enabled = true;
		}
	}
}
