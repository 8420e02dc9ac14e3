using UnityEngine;

/// <summary>
/// Fades the screen to black and back. It sits on the persistent Alpha object, so a fade started
/// before a level load goes on after it.
/// </summary>
public class SceneFader : MonoBehaviour {
	public Texture2D fadeTexture;
	public float fadeTime = 0.8f;
	private float opacity;
	private int fadeDirection = -1;

	void Update () {
		opacity = Mathf.Clamp01 (opacity + fadeDirection * Time.deltaTime / fadeTime);
	}
	void OnGUI () {
		GUI.color = new Color (1, 1, 1, opacity);
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), fadeTexture);
	}
	/// <summary>
	/// 1 fades to black, -1 fades back in. Returns the fade's length in seconds, the time a caller
	/// may wait on.
	/// </summary>
	public float BeginFade (int direction) {
		fadeDirection = direction;
		return fadeTime;
	}
	void OnLevelWasLoaded (int level) {
		BeginFade (-1);
	}
}
