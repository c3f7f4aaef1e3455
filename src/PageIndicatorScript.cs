using UnityEngine;

/// <summary>
/// One dot per page in a row centred on this object; the current page's dot is white, the others
/// gray. Tapping a dot goes to its page (DotScript).
/// </summary>
public class PageIndicatorScript : MonoBehaviour {

	public int NumberOfPages;
	public GameObject DotPrefab;
	public float Spacing;

	// Empty until Init, so Activate and ChangeIndex may come first.
	private GameObject[] Dots = new GameObject[0];

	public void Init()
	{
		Dots = new GameObject[NumberOfPages];
		for (int i = 0; i < NumberOfPages; i++)
		{
			Dots[i] = (GameObject)Instantiate(DotPrefab);
			Dots[i].transform.parent = transform;
			Dots[i].transform.localPosition = new Vector3((i - (NumberOfPages - 1) / 2f) * Spacing, 0, 0);
			Dots[i].GetComponent<DotScript>().DotIndex = i;
		}
	}

	public void Activate(bool active)
	{
		foreach (GameObject dot in Dots)
			dot.SetActive(active);
	}

	public void ChangeIndex(int index)
	{
		for (int i = 0; i < Dots.Length; i++)
			Dots[i].GetComponent<SpriteRenderer>().color = (i == index) ? Color.white : Color.gray;
	}
}
