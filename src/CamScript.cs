/*
 * Applies saved image-effect settings to this camera on start, and lets the numeric keypad zoom
 * the main orthographic camera unless extendedView is set.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class CamScript : MonoBehaviour {
	public bool extendedView;
		
		// Use this for initialization
		void Start () {

			// Only an explicit -1 disables an effect; an unset key reads 0, so the effects stay on
			// by default.
			if (PlayerPrefs.GetInt ("ScreenSpaceAmbientOcclusion") == -1) {
				gameObject.GetComponent<ScreenSpaceAmbientOcclusion>().enabled = false;
			}
					
			if (PlayerPrefs.GetInt ("ComicLook") == -1) {
				gameObject.GetComponent<EdgeDetection>().enabled = false;
			}

				
		}
		
		// Update is called once per frame
		void Update () {

			if (!extendedView) {
				// Steps 0.085 per frame while held, not scaled by frame time. Bounds are checked
				// before the step, so the size can end slightly past 13.4 or below 5.
				if (Input.GetKey (KeyCode.KeypadMinus) && Camera.main.orthographicSize < 13.4f) {
					Camera.main.orthographicSize += 0.085f;
				} else if (Input.GetKey (KeyCode.KeypadPlus) && Camera.main.orthographicSize > 5f) {
					Camera.main.orthographicSize -= 0.085f;
				}			
			}
		}		
}
