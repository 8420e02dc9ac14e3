/*
 * Shows the seconds since the level loaded, to one decimal, while count is true. Once it is false,
 * txt is left at its last value, copied into a score line, and uFailed is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeCounter : MonoBehaviour {

	public Text txt;
	public Text txt2;
	public GameObject uFailed;
	public bool count=true;

	// Use this for initialization
	void Start () {
		uFailed.SetActive (false);
	}

	void Update () {
		if (count) {
			txt.text = "" + Time.timeSinceLevelLoad.ToString ("f1");
		} else {
			txt2.text="Score: "+txt.text;
			uFailed.SetActive (true);
		}
	}
}
