/*
 * Handles in-level keys and a set of menu actions. r reloads the scene, c switches characters, and
 * F1 toggles two profiler objects and stores that choice. The remaining methods load scenes by
 * build index, set quality levels, pause, or swap which objects are active. Switching reads the
 * ChangeSwitchPlayer flag that a yellow Button sets, and calls PlayerMove.SwitchStatus on each
 * character found.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasScriptMine : MonoBehaviour {

	GameObject[] players;
	public GameObject[]	players2;
	private bool isPaused;
	public Text levelTxt;
	public bool ChangeSwitchPlayer;
	public GameObject ImageToChange;
	public GameObject[] deactivate;
	public GameObject[] activate;
	public GameObject fps;
	public GameObject objrestart;
	public GameObject profiler1;
	public GameObject profiler2;

	// Use this for initialization
	void Start () {
		if (levelTxt != null) {
			// Shows the scene index minus six; for example, index 7 shows 1.
			levelTxt.text = ""+(Application.loadedLevel - 6);
		}
		if (profiler1 != null) {
			// A missing key reads 0, so the profilers start hidden; profiler2 must be assigned
			// whenever profiler1 is.
			if (PlayerPrefs.GetInt ("ShowProfiler") == 0) {
					profiler1.SetActive(false);
					profiler2.SetActive(false);
			} else {
				profiler1.SetActive(true);
				profiler2.SetActive(true);
			}
		}

	}
	
	// Update is called once per frame
	void Update () {
		// Else-if chain, so only one of these keys is handled per frame, with reload checked
		// first.
		if (Input.GetKeyDown("r")) {
			Application.LoadLevel (Application.loadedLevel);
		} else if (Input.GetKeyDown ("c")) {
			SwitchPlayer();
		} else if (Input.GetKeyDown (KeyCode.F1)) {
			if (profiler1 != null)
			{
					profiler1.SetActive(!profiler1.activeInHierarchy);
					profiler2.SetActive(!profiler2.activeInHierarchy);

					// Flips the stored value instead of reading the objects' new state.
					if (PlayerPrefs.GetInt ("ShowProfiler") == 0) {
						PlayerPrefs.SetInt("ShowProfiler",1);
					}else
					{
						PlayerPrefs.SetInt("ShowProfiler",0);
					}
			}

		}
	}
	void ChangeQuality()
	{
		foreach (GameObject obj in deactivate) {
			obj.SetActive(false);
		}
		foreach (GameObject obj in activate) {
			obj.SetActive(true);
		}
		
	}
	void HighQuality()
	{
		QualitySettings.SetQualityLevel(0,true);
	}	
	void NormalQuality()
	{
		QualitySettings.SetQualityLevel(1,true);
	}
	void LowQuality()
	{
		QualitySettings.SetQualityLevel(2,true);
	}
	void SkipLevel()
	{
		// Example: LEVEL 7 loads scene 8, while LEVEL 6 or lower gives 7 or less and nothing
		// loads.
		int value = PlayerPrefs.GetInt("LEVEL") + 1;
		if (value > 7) {
			Application.LoadLevel(value);		
		} 
	}
	void QuitGame()
	{
		Application.Quit ();
	}
	void Survive()
	{
		Application.LoadLevel(4);
	}
	void Settings()
	{
		Application.LoadLevel (3);
	}
	void Back()
	{
		Application.LoadLevel (1);
	}
	void MiniGame()
	{
		Application.LoadLevel (4);
	}
	void BackToMainMenu()
	{
		Application.LoadLevel (1);
	}
	void RestartGame()
	{
		Application.LoadLevel (5);
	}
	void RestartGame2()
	{
		objrestart.SetActive (true);
	}
	void NewGame()
	{
		int value = PlayerPrefs.GetInt("LEVEL");

		// Resumes a saved level above 7; otherwise it starts at scene 7.
		if (value > 7) {
			Application.LoadLevel (value); 
		} else {
			Application.LoadLevel (7);
		}
	}

	void EndlessRunner()
	{
		Application.LoadLevel (5);
	}
	void ShowCredits()
	{
		Application.LoadLevel (2);
	}

	void PauseGame()
	{
		if (isPaused) {
			// Unpausing sets the time scale to 1.5, not 1.
			Time.timeScale = 1.5f;
			isPaused = false;	
		} else {
			Time.timeScale = 0f;
			isPaused = true;
		}
	}
	public void SwitchplayerStatusCanChange()
	{
		ImageToChange.SetActive (false);
	}
	void SwitchPlayer(){

		// Once a yellow Button sets this flag, switching stays off for the rest of the scene.
		if (!ChangeSwitchPlayer) { 
			
			players = GameObject.FindGameObjectsWithTag ("Player");

			if (players.Length != 0) {
				
				foreach (GameObject player in players) {
					player.GetComponent<PlayerMove> ().SwitchStatus ();
				}
				
			}

			players2 = GameObject.FindGameObjectsWithTag ("PlayerWithSuperPowers");

			if(players2.Length != 0)
			{
				
				foreach (GameObject player in players2) {
					player.GetComponent<PlayerMove> ().SwitchStatus ();
				}
			}

		}
	}
}
