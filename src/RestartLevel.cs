/*
 * Reloads the currently loaded scene whenever Restart is invoked.
 */
using UnityEngine;

public class RestartLevel : MonoBehaviour {
	void Restart()
	{
		Application.LoadLevel(Application.loadedLevel);
	}
}
