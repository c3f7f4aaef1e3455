using UnityEngine;

/// <summary>
/// A button in a sliding strip: SelectedSprite shows it selected, LockSprite shows Locked.
/// </summary>
public class SlideButtonScript : MonoBehaviour {

	public bool Locked;
	public GameObject LockSprite;
	public GameObject SelectedSprite;

	public void SetActive(bool active)
	{
		SelectedSprite.SetActive(active);
		// The clothes shop's category icons never lock and have no lock sprite.
		if (LockSprite != null)
			LockSprite.SetActive(Locked);
	}
}
