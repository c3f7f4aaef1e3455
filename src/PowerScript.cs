using UnityEngine;

/// <summary>
/// The power meter. While the stick is held CurrentPower runs from 0 up to 100 over Period
/// seconds, then back down over the same time, and so on; each new hold starts from 0. A hit
/// needs at least 100 - GameController.CurrentPower, which Mark shows.
/// Indicator is a bar of height 1 at scale 1 growing up from its local position; Mark is its
/// sibling.
/// </summary>
public class PowerScript : MonoBehaviour {

	public static int CurrentPower;

	public float Period;
	public GameObject Indicator;
	public GameObject Mark;

	private float Timer;
	private bool WasHeld;

	void Update()
	{
		if (StickScript.Held)
		{
			if (!WasHeld)
				Timer = 0;
			Timer += Time.deltaTime;
			CurrentPower = Mathf.RoundToInt(Mathf.PingPong(Timer / Period, 1f) * 100);
		}
		WasHeld = StickScript.Held;

		Vector3 scale = Indicator.transform.localScale;
		scale.y = CurrentPower / 100f;
		Indicator.transform.localScale = scale;
	}

	public void Refresh()
	{
		Vector3 position = Indicator.transform.localPosition;
		position.y += (100 - GameController.CurrentPower) / 100f;
		Mark.transform.localPosition = position;
	}
}
