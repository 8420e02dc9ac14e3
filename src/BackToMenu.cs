/*
 * GoBack loads the scene at build index 1.
 */
using UnityEngine;

public class BackToMenu : MonoBehaviour {

	void GoBack(){
		Application.LoadLevel (1);
	}
	
}
