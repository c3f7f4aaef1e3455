/*
 * Makes the wood appear: it starts the Apear animation, turns on the game light, picks a gold or
 * random wood material and applies it to every part.
 */
using UnityEngine;

public class WoodScript : MonoBehaviour {

	public GameObject[] WoodParts;
	public GameObject WoodContainer;

	public void SetApear()
	{
		WoodContainer.GetComponent<Animator>().SetBool ( "Apear",true);
		GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().Light.SetActive(true);

		// In gold mode, each call moves to the next gold material in order.
		if ( GameController.GoldMode == true )
			GameObject.FindGameObjectWithTag("WoodMaterialProvider").GetComponent<WoodmaterialProvider>().SetGoldMaterial();
		else
			GameObject.FindGameObjectWithTag("WoodMaterialProvider").GetComponent<WoodmaterialProvider>().SetRandomMaterial();

		// All parts share one material.
		Material material = GameObject.FindGameObjectWithTag("WoodMaterialProvider").GetComponent<WoodmaterialProvider>().CurrentMaterial;
		foreach ( GameObject go in WoodParts )
			go.renderer.material = material;
	}
}
