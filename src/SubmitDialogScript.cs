/*
 * Prepares the name-and-score submit dialog: picks the Russian or English title from the supported
 * system language, prefills the text field with any saved name, and loads the score to submit.
 * Start runs this through Refresh, which can be called again to redo it.
 */
using UnityEngine;
using SmartLocalization;

public class SubmitDialogScript : MonoBehaviour {
	public GameObject TitleEn;
	public GameObject TitleRu;
	public GameObject Text;
	public int Score;
	public void ChangeStrings(LanguageManager thislanguagemanager)
	{
		// Falls back to a default culture when the system language is unsupported, so every code
		// other than "ru" shows the English title.
		SmartCultureInfo language=thislanguagemanager.GetSupportedSystemLanguage() ?? new SmartCultureInfo();
		if (language.languageCode!="ru")
		{
			TitleEn.SetActive(true);
			TitleRu.SetActive(false);
		}
		else
		{
			TitleRu.SetActive(true);
			TitleEn.SetActive(false);
		}
		if (!string.IsNullOrEmpty(PlayerPrefs.GetString("Name")))
		{
			Text.GetComponent<TextField>().stringToEdit=PlayerPrefs.GetString("Name");
		}
		Score=AntiCheat.GetInt("FullScore",0);
	}
	void Start () {
		Refresh();
	}
	
	public void Refresh()
	{
		ChangeStrings(LanguageManager.Instance);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
