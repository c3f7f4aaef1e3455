/*
 * Loads a scene by name through Application.LoadLevel, replacing the current scene.
 */
using UnityEngine;

public class LoadLevelProgress : MonoBehaviour {

	public void LoadLevel(string scene)
	{
		Application.LoadLevel(scene);
	}
}
