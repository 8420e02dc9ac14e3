/*
 * Keeps the attached camera's viewport at 16:9 by shrinking and centring it once at start, adding
 * bars top and bottom or left and right.
 */
using UnityEngine;

public class AspectRatio : MonoBehaviour {
	// Use this for initialization
	void Start () {
		float targetaspect = 16.0f / 9.0f;
		float windowaspect = (float)Screen.width / (float)Screen.height;
		float scaleheight = windowaspect / targetaspect;
		Camera camera = GetComponent<Camera>();
		// A 4:3 window gives 1.333 / 1.778 = 0.75, so the view spans full width at 75% height,
		// offset 0.125 from the bottom.
		if (scaleheight < 1.0f){  
			Rect rect = camera.rect;
			rect.width = 1.0f;
			rect.height = scaleheight;
			rect.x = 0;
			rect.y = (1.0f - scaleheight)/2.0f;
			camera.rect = rect;
		}else{
			float scalewidth = 1.0f / scaleheight;
			Rect rect = camera.rect;
			rect.width = scalewidth;
			rect.height = 1.0f;
			rect.x = (1.0f - scalewidth)/2.0f;
			rect.y = 0;
			camera.rect = rect;
		}
	}
}
