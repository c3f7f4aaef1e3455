/*
 * Keeps a TextMesh showing the localized string for StringKey. Start subscribes to language
 * changes before it switches the language, so the handler is already attached when the switch
 * happens.
 */
using UnityEngine;
using SmartLocalization;

public class LabelScript : MonoBehaviour {
	public string StringKey;
	// Use this for initialization
	void Start () {
		LanguageManager thisLanguageManager = LanguageManager.Instance;
		thisLanguageManager.OnChangeLanguage += OnChangeLanguage;

        SmartCultureInfo systemLanguage = thisLanguageManager.GetSupportedSystemLanguage() ?? new SmartCultureInfo();

        // Any language other than Russian falls back to English, including an empty
        // SmartCultureInfo used when no supported system language is found.
        if (systemLanguage.languageCode != "ru")
        {
            systemLanguage.languageCode = "en";

        }

        thisLanguageManager.ChangeLanguage(systemLanguage.languageCode);
	}
	

	//===================================================================================
	//   CHANGING LANGUAGE
	//===================================================================================
	void OnChangeLanguage(LanguageManager thislanguagemanager)
	{
		// Objects without a TextMesh are left unchanged.
		if(GetComponent<TextMesh>()!=null)
		{
			GetComponent<TextMesh>().text = LanguageManager.Instance.GetTextValue(StringKey);
		}
	}
	//===================================================================================
	//   REMOVE CHANGE LANGUAGE EVENT
	//===================================================================================
	void OnDestroy(){
		// The handler is detached only while a manager exists.
		if(LanguageManager.HasInstance)
		{
			LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
		}
	}
}
