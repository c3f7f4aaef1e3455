using UnityEngine;

/// <summary>
/// The coins dialog. Prices holds the reward of each way: [0] rating, [1] video, [2] Facebook,
/// [3] Twitter. Facebook pays once a day, rating once ever; spent ways show their button's second
/// state.
/// </summary>
public class NeedMoney : MonoBehaviour {

	public int[] Prices;
	public GameObject FacebookButton;
	public GameObject RateButton;

	/// <summary>
	/// The PlayerPrefs key names.
	/// </summary>
	public enum Keys
	{
		twitter, facebook, rate
	}

	void Start()
	{
		Refresh();
	}

	static string Today()
	{
		return System.DateTime.Today.ToString("yyyy-MM-dd");
	}

	public void SaveDay(string key)
	{
		PlayerPrefs.SetString(key, Today());
	}

	/// <summary>
	/// True when the key has no record for today.
	/// </summary>
	public bool CheckDay(string key)
	{
		return PlayerPrefs.GetString(key) != Today();
	}

	public void Refresh()
	{
		FacebookButton.GetComponent<TwoStateButton>().SecondState(!CheckDay(Keys.facebook.ToString()));
		RateButton.GetComponent<TwoStateButton>().SecondState(PlayerPrefs.GetInt(Keys.rate.ToString(), 0) == 1);
	}
}
