/*
 * In Awake, loads the selected axe index from PlayerPrefs and caches that axe's model index in
 * statics. UnlockedOnLevel returns the axes whose unlock level equals the stored current level.
 */
using UnityEngine;
using System.Collections;

public class AxeProvider : MonoBehaviour {
	
	public GameObject[] Axes;

	public static int CurrentAxe = 0;
	public static int CurrentModelIndex;
	public static bool NewAxe;
	
	void Awake()
	{
		// Axe 0 is marked unlocked again on every load.
		PlayerPrefs.SetInt("Unlocked_0",1);	
		CurrentAxe = PlayerPrefs.GetInt ("CurrentAxe", 0);
		UpdateModel();
		
	}
	
	public void UpdateModel()
	{
			// CurrentAxe has to be a valid index into Axes.
			CurrentModelIndex = Axes[CurrentAxe].GetComponent<MainAxeScript>().Model.GetComponent<AxeScript>().ModelIndex;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	public ArrayList UnlockedOnLevel()
	{
		int currentLevel = AntiCheat.GetInt("CurrentLevel", 0);
		ArrayList arr = new ArrayList();
		foreach (GameObject ao in Axes)
		{
			if (ao.GetComponent<MainAxeScript>().Model.GetComponent<AxeScript>().UnlockLevel == currentLevel)
				arr.Add (ao);
		}
		return arr;
	}
	
}
