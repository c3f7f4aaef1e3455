using System.Collections;
using UnityEngine;

/// <summary>
/// Levels from the saved FullScore: LevelScores[i] is the score level i needs ([0] is 0). Keeps
/// AntiCheat "CurrentLevel" at the reached level and opens the level-up dialog when it rises.
/// </summary>
public class LevelsController : MonoBehaviour {

	public int[] LevelScores;
	public GameObject LevelLabel;
	public GameObject ItemsContainer;
	public float ItemSpacing;

	private bool LevelUp;

	/// <summary>
	/// Read from the saved score each time, so it is right even before this Awake. Capped at
	/// LevelScores.Length - 2, since the next level's score is always read too.
	/// </summary>
	public int CurrentLevel
	{
		get
		{
			int score = AntiCheat.GetInt("FullScore", 0);
			int level = 0;
			for (int i = 1; i < LevelScores.Length - 1; i++)
				if (score >= LevelScores[i])
					level = i;
			return level;
		}
	}

	/// <summary>
	/// Percent of the way from this level's score to the next one's.
	/// </summary>
	public int GetCurrentLevelProgress()
	{
		int level = CurrentLevel;
		int score = AntiCheat.GetInt("FullScore", 0);
		return (score - LevelScores[level]) * 100 / (LevelScores[level + 1] - LevelScores[level]);
	}

	/// <summary>
	/// Runs before ButtonsHandlerScript.Start, which checks whether the level-up dialog is open.
	/// </summary>
	void Awake()
	{
		int level = CurrentLevel;
		if (level <= AntiCheat.GetInt("CurrentLevel", 0))
			return;
		AntiCheat.SetInt("CurrentLevel", level);
		GameObject levelUp = GameObject.FindGameObjectWithTag("ButtonsHandler").GetComponent<ButtonsHandlerScript>().LevelUpInstance;
		if (levelUp == null)
			return;
		levelUp.SetActive(true);
		LevelUp = true;
	}

	/// <summary>
	/// The unlocked items are listed in Start, once every provider has run its Awake.
	/// </summary>
	void Start()
	{
		if (!LevelUp)
			return;
		LevelLabel.GetComponent<TextMesh>().text = AntiCheat.GetInt("CurrentLevel", 0).ToString();

		ArrayList icons = new ArrayList();
		foreach (GameObject axe in GameObject.FindGameObjectWithTag("AxeProvider").GetComponent<AxeProvider>().UnlockedOnLevel())
			icons.Add(axe.GetComponent<MainAxeScript>().Button);
		foreach (GameObject cloth in GameObject.FindGameObjectWithTag("ClothProvider").GetComponent<ClothProvider>().UnlockedOnLevel())
			icons.Add(cloth.GetComponent<ClothItem>().Image);

		// One icon per item, in a row centred on the container.
		for (int i = 0; i < icons.Count; i++)
		{
			GameObject icon = (GameObject)Instantiate((GameObject)icons[i]);
			icon.transform.parent = ItemsContainer.transform;
			icon.transform.localPosition = new Vector3((i - (icons.Count - 1) / 2f) * ItemSpacing, 0, 0);
			icon.layer = ItemsContainer.layer;
		}
	}
}
