/*
 * Top bar that shows money, score, level numbers, experience and level progress, read from
 * AntiCheat values and the tagged LevelsController, and redrawn at startup and every half second.
 */
using UnityEngine;

public class UpPanelScript : MonoBehaviour {

	public GameObject Scorelabel;
	public GameObject MoneyLabel;
	
	public GameObject ProgressBar;
	public GameObject CurrentLevelLabel;
	public GameObject NextLevelLabel;
	public GameObject ExperienceLabel;
	
	private GameObject levelController;
	
	private float timer = 0;

	void Awake () 
	{
		Refresh ();
	}

	// Use this for initialization
	void Start () 
	{
		Refresh ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Time accumulates until half a second has passed, then the labels are redrawn and the
		// timer restarts.
		timer += Time.deltaTime;
		if ( timer >= 0.5f )
		{
			timer = 0;
			Refresh ();
		}
	}
	
	public void Refresh()
	{
		// The controller is looked up by tag on every refresh, so it must exist in the scene
		// whenever this runs.
		levelController = GameObject.FindGameObjectWithTag ( "LevelsController" );
		MoneyLabel.GetComponent <TextMesh>().text="q"+AntiCheat.GetInt("FullMoney",0).ToString();
		Scorelabel.GetComponent <TextMesh>().text=AntiCheat.GetInt("FullScore",0).ToString();
		ProgressBar.GetComponent <AxeProgressBar>().SetValue(levelController.GetComponent<LevelsController>().GetCurrentLevelProgress());
		
		int levThis = levelController.GetComponent<LevelsController>().CurrentLevel;
		CurrentLevelLabel.GetComponent <TextMesh>().text= levThis.ToString(); 
		NextLevelLabel.GetComponent <TextMesh>().text=(levThis+1).ToString();
		// Experience is shown against the next level's threshold, so level 3 shows
		// FullScore/LevelScores[4].
		ExperienceLabel.GetComponent <TextMesh>().text=AntiCheat.GetInt("FullScore",0).ToString()+"/"+levelController.GetComponent<LevelsController>().LevelScores[levThis+1].ToString();
	}
}
