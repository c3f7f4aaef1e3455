/*
 * Moves the axe and resolves a strike. Awake computes offsets from the default position to the
 * horizontal and vertical extremes. Each unlocked Update feeds StickScript's positions plus a sine
 * wobble into SetAxePosition, which limits the offset to the reach of the vertical-max offset and
 * places ParentForMoving. The static Hit acts on the axe that last ran Start and uses Timer as a
 * cooldown of about one second. It compares PowerScript.CurrentPower with 100 minus
 * GameController.CurrentPower to choose the hit or fail animation, and records the outcome in the
 * shared static Fail flag.
 */
using UnityEngine;

public class AxeScript : MonoBehaviour {
	
	public Vector3 DefaultPosition;
	public Vector3 MinPosition;
	public Vector3 MaxPosition;
	public Vector3 MinVertPosition;
	public Vector3 MaxVertPosition;
	
	public float FluctuationAmplitude;
	public float FluctuationSpeed;
	public int Power;
	public float Accuracy;
	
	public GameObject ParentForMoving;
	public Vector3 DeltaPlus;
	public Vector3 DeltaMinus;
	private Vector3 DeltaVertPlus;
	private Vector3 DeltaVertMinus;
	
	public Material AxeMaterial;
	public GameObject ShopButton;
	
	public string FirstLabelKey;
	public string SecondLabelKey;
	public int Price;
	public int UnlockLevel;
	public int ModelIndex;
	
	private float Fluctuation;
	private float FluctuationY;
	private float Radius;
	
	public static bool Fail;
	
	public static int sPower;
	
	public static bool Lock;
	public static float Timer;
	
	// Use this for initialization
	void Awake () {
		// sPower is static, so the last axe to wake sets it. Hit restores power from it after a
		// failed strike in gold mode.
		sPower = Power;
		DeltaPlus = MaxPosition - DefaultPosition;
		DeltaMinus = MinPosition - DefaultPosition;
		DeltaVertPlus = MaxVertPosition - DefaultPosition;
		DeltaVertMinus = MinVertPosition - DefaultPosition;
		
		renderer.material = AxeMaterial;
		
	}
	
	void Start () {
		
		// Radius is the squared length of the vertical-max offset and serves as the reach limit in
		// SetAxePosition.
		Radius =  DeltaVertPlus.sqrMagnitude;
		
		ActiveAxe = gameObject;
	}
	float time;
	// Update is called once per frame
	void Update () {
		
		// Timer stays at zero when idle. Hit makes it positive, it counts up here, and it drops
		// back to 0 once it reaches 1 second; Hit ignores calls until then.
		if(Timer > 0)
		{
			Timer+=Time.deltaTime;
			
			if(Timer >= 1)
			{
				Timer = 0;
			}
		}
		
		// The cooldown above runs before this return, so it keeps counting while Lock is set.
		if(Lock) return;
		
		time += Time.deltaTime;
		Fluctuation = 0;
		FluctuationY = 0;
		if(!GameController.InTutorial)
		{
			Fluctuation = Mathf.Sin(time*FluctuationSpeed)*FluctuationAmplitude;
			// The vertical wobble runs at half the horizontal frequency. In the tutorial both stay
			// at zero.
			FluctuationY = Mathf.Sin(time*FluctuationSpeed/2)*FluctuationAmplitude;
		}
		SetAxePosition(StickScript.CurrentPosition + Fluctuation,StickScript.CurrentPositionY + FluctuationY);
		
	}
	
	
	
	
	void CompleteAnimation()
	{
		GetComponent<Animator>().Play("Idle");
		GetComponent<Animator>().playbackTime = 0;
		
	}
	
	void StartWood()
	{		
		
		GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().SetIdleWood(false);
		StickScript.RestoreDefault();
		
	}
	
	void BeginGame()
	{
	}
	
		
	/// <summary>
	/// Each input is clamped to [-1, 1]. A negative value scales the Minus offset by its absolute
	/// value and a positive one scales the Plus offset, so posH = -0.5 gives DeltaMinus*0.5.
	/// </summary>
	void SetAxePosition(float posH, float posV)
	{
		
		if (posH < -1) posH = -1;
		if (posH > 1) posH = 1;
		
		
		
		Vector3 dist;
		
		if(posH <= 0){
			posH = Mathf.Abs(posH);
			dist = DeltaMinus*posH;	
		} else {
			dist = DeltaPlus*posH;
		}
		
		if (posV < -1) posV = -1;
		if (posV > 1) posV = 1;
		
		if(posV <= 0){
			posV = Mathf.Abs(posV);
			dist+= DeltaVertMinus*posV;	
		} else {
			dist+= DeltaVertPlus*posV;
		}
		
		float newRadius = dist.sqrMagnitude;
		
		// Radius and newRadius are squared lengths: an offset past the reach is cut back to it.
		if(Radius < newRadius)
		{
			// This scale brings the length back to exactly sqrt(Radius). For example, Radius 4 and
			// newRadius 16 give a factor of sqrt(0.25) = 0.5, cutting the length from 4 to 2.
			dist = dist*Mathf.Sqrt(Radius/newRadius);
		}
		
		ParentForMoving.transform.position = dist+DefaultPosition;
	}
	
	
	/// <summary>
	/// Each axe sets this in Start, and the most recent one wins.
	/// </summary>
	private static GameObject ActiveAxe = null;
	
	public static void Hit()
	{
		
		if(ActiveAxe == null)
			return;
		
		if(Timer > 0) return;
		
		Timer += Time.deltaTime;
		
		// If GameController.CurrentPower is 30, a strike needs PowerScript.CurrentPower of at
		// least 70. In the tutorial, a weaker strike calls StartGame before the fail branch below
		// runs.
		if(GameController.InTutorial && PowerScript.CurrentPower < 100 - GameController.CurrentPower)
		{
			GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().StartGame ();
		}
		
		if(PowerScript.CurrentPower >= 100 - GameController.CurrentPower)
		{
			ActiveAxe.GetComponent<Animator>().Play("Hit");
			Fail = false;
		} else {
			ActiveAxe.GetComponent<Animator>().Play("Fail");
			Fail = true;
			GameController.BonusCounter = 0;
			GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().SetBonus(string.Empty);
			
			// A fail in gold mode restores power and accuracy from the GameController's axe,
			// refreshes the power display, leaves gold mode and sets the wood's idle state to
			// false.
			if(GameController.GoldMode){
				GameController.CurrentPower = AxeScript.sPower;
				GameController.CurrenAccuracy = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().Axe.GetComponent<AxeScript>().Accuracy;
				GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().PowerParameters.GetComponent<PowerScript>().Refresh();
				GameController.GoldMode = false;
				GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().SetIdleWood(false);
			}
		}
	}
}
