using UnityEngine;

/// <summary>
/// The stick that aims the axe. A press on it (not a button's tap) aims while held: the drag from
/// the press point, divided by Range and clamped, gives the deflection (-1..1) that AxeScript
/// reads. Letting go hits. In the tutorial it also takes the steps that nothing else takes.
/// </summary>
public class StickScript : MonoBehaviour {

	public Camera CurrentCamera;
	public float Range;

	public static float CurrentPosition;
	public static float CurrentPositionY;
	public static GameObject AxeParent;
	public static bool Held;

	private Vector3 PressPoint;
	private bool HitOnRelease;

	void Start()
	{
		if (CurrentCamera == null)
			CurrentCamera = Camera.main;
	}

	public static void RestoreDefault()
	{
		CurrentPosition = 0;
		CurrentPositionY = 0;
	}

	void Update()
	{
		// Acts in a running round, or in a tutorial round once StartGame has set AxeParent (the
		// countdown before it, and an earlier round's destroyed holder, do not count).
		if (!GameController.Started && !(GameController.InTutorial && AxeParent != null))
		{
			Held = false;
			return;
		}

		if (Input.GetMouseButtonDown(0) && !Button.ButtonPressed && OnStick())
		{
			if (GameController.InTutorial)
			{
				GameController Controller = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
				if (GameController.CurrentTutorialState == GameController.TutorialState.ShowWood)
				{
					AxeParent.SetActive(true);
					Controller.IncreaseState();
				}
				else if (GameController.CurrentTutorialState == GameController.TutorialState.ShowHitMessage2)
				{
					// This touch finishes the tutorial and is not a hit; the stick goes away with
					// the round so a later touch cannot finish it again.
					Controller.IncreaseState();
					gameObject.SetActive(false);
					return;
				}
			}
			Held = true;
			// A hold begun while the tutorial shows the wood or the axe only aims: the hit comes
			// once the power meter shows.
			HitOnRelease = !(GameController.InTutorial &&
				(GameController.CurrentTutorialState == GameController.TutorialState.ShowWood ||
				 GameController.CurrentTutorialState == GameController.TutorialState.ShowAxe));
			PressPoint = CurrentCamera.ScreenToWorldPoint(Input.mousePosition);
		}

		if (!Held)
			return;

		if (Input.GetMouseButton(0))
		{
			Vector3 offset = CurrentCamera.ScreenToWorldPoint(Input.mousePosition) - PressPoint;
			CurrentPosition = Mathf.Clamp(offset.x / Range, -1f, 1f);
			CurrentPositionY = Mathf.Clamp(offset.y / Range, -1f, 1f);
		}
		else
		{
			Held = false;
			// The blow lands where the axe was let go; AxeScript.StartWood brings it back.
			if (HitOnRelease)
				AxeScript.Hit();
			else
				RestoreDefault();
		}
	}

	bool OnStick()
	{
		Vector3 point = CurrentCamera.ScreenToWorldPoint(Input.mousePosition);
		foreach (Collider2D c in Physics2D.OverlapPointAll(point))
			if (collider2D == c)
				return true;
		return false;
	}
}
