/*
 * Chooses the wood's current material, either a random one or the next gold one in sequence.
 */
using UnityEngine;

public class WoodmaterialProvider : MonoBehaviour {

	public Material[] Materials;
	public Material[] GoldMaterials;
	public static int GoldIndex = 0;
	public Material CurrentMaterial;
	

	public void SetRandomMaterial()
	{
		CurrentMaterial = Materials [Random.Range (0, Materials.Length)];
		// The index is reset to -1 so the next gold call starts at 0; past the end, it stays on
		// the last gold material.
		GoldIndex = -1;
	}

	public void SetGoldMaterial()
	{
		GoldIndex ++;
		if ( GoldIndex >= GoldMaterials.Length )
			GoldIndex = GoldMaterials.Length - 1;

		CurrentMaterial = GoldMaterials [GoldIndex];
	}
}
