using UnityEngine;

public class Alpha : MonoBehaviour {
	public AudioClip[] clips;
	public AudioSource levelLoadedaudio;
	private int lastlevelNumber;
	// Use this for initialization
	void Awake () {
		// Survives scene loads, so the music and OnLevelWasLoaded keep running.
		DontDestroyOnLoad (transform.gameObject);
		QualitySettings.SetQualityLevel (0, true);
		PlayerPrefs.SetInt ("ComicLook", -1);
		PlayerPrefs.SetInt ("ScreenSpaceAmbientOcclusion", 1);
	}
	// Update is called once per frame
	void Update () {
		if (!GetComponent<AudioSource> ().isPlaying) {
			// Integer Random.Range excludes the max, so every clip can be picked.
			GetComponent<AudioSource> ().clip = clips [Random.Range (0, clips.Length)];
			GetComponent<AudioSource> ().Play ();
		}
	}
	void OnLevelWasLoaded(int level){
		if (lastlevelNumber != level) {
			levelLoadedaudio.Play ();
		}
		lastlevelNumber = level;
		Cursor.visible = false;
		Time.timeScale = 1.5f;
		// Only levels from 7 on, where New Game starts, are saved as progress, so the endless
		// runner (5) does not overwrite it.
		if (level > 6) {
			PlayerPrefs.SetInt ("LEVEL", level);
		}
	}

}
