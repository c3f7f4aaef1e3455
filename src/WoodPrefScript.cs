/*
 * Counts frames after spawn and, on the tenth, switches on the game controller's Light and Stick
 * objects.
 */
using UnityEngine;

public class WoodPrefScript : MonoBehaviour {

	public int count = 0;

	public void AnimationComplete()
	{
		GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().Light.SetActive(true);
		GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().Stick.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Counting stops at 30, so the trigger fires only once.
		if ( count < 30 )
		{
			count++;
			if ( count == 10 )
				AnimationComplete();
		}
	}
}
