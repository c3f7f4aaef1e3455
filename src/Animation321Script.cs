/*
 * Chains the steps of a countdown. Complete hides this step and shows NextObject, playing sound 10
 * if that next step asks for it. When there is no next step, it starts the game and destroys the
 * shared parent.
 */
using UnityEngine;

public class Animation321Script : MonoBehaviour {
	
	public GameObject NextObject;
	public bool NeedSound;
	
	// Use this for initialization
	void Start () {
	
		if (NeedSound)
		{
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Complete(){
		gameObject.SetActive(false);
		if(NextObject != null)
		{
			NextObject.SetActive(true);
			// NextObject has to carry an Animation321Script for this check to read its flag.
			if(NextObject.GetComponent<Animation321Script>().NeedSound)
				GameObject.FindGameObjectWithTag("SoundsController").GetComponent<SoundsController>().PlaySound(10);
		}
		else
		{
			GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().StartGame ();
			Destroy(gameObject.transform.parent.gameObject);
		}
	}
}
