// Stand-in for the SmartLocalization plugin: LanguageManager reads the game's language files (Languages/Language.<code>.resx).
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using UnityEngine;

namespace SmartLocalization
{
    public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);

    public class SmartCultureInfo
    {
        public string languageCode;
    }

    public class LanguageManager
    {
        static LanguageManager instance;
        Dictionary<string, string> texts = new Dictionary<string, string>();

        public event ChangeLanguageEventHandler OnChangeLanguage;

        public static LanguageManager Instance
        {
            get
            {
                if (instance == null)
                    instance = new LanguageManager();
                return instance;
            }
        }

        public static bool HasInstance
        {
            get { return instance != null; }
        }

        static string LanguageFile(string code)
        {
            return Path.Combine(AppContext.BaseDirectory, "Languages", "Language." + code + ".resx");
        }

        /// <summary>
        /// The machine's language (LC_ALL, then LC_MESSAGES, then LANG; first two letters),
        /// or null when the game has no language file for it, as the plugin does. A new object each call.
        /// </summary>
        public SmartCultureInfo GetSupportedSystemLanguage()
        {
            string locale = null;
            foreach (string name in new[] { "LC_ALL", "LC_MESSAGES", "LANG" })
            {
                locale = Environment.GetEnvironmentVariable(name);
                if (!string.IsNullOrEmpty(locale))
                    break;
            }
            if (locale == null || locale.Length < 2)
                return null;
            string code = locale.Substring(0, 2).ToLowerInvariant();
            return File.Exists(LanguageFile(code)) ? new SmartCultureInfo { languageCode = code } : null;
        }

        /// <summary>
        /// Loads the language file for the code and tells every subscriber.
        /// </summary>
        public void ChangeLanguage(string languageCode)
        {
            Dictionary<string, string> loaded = new Dictionary<string, string>();
            foreach (XElement data in XDocument.Load(LanguageFile(languageCode)).Root.Elements("data"))
                loaded[(string)data.Attribute("name")] = (string)data.Element("value");
            texts = loaded;
            if (OnChangeLanguage != null)
                OnChangeLanguage(this);
        }

        public string GetTextValue(string key)
        {
            string text;
            if (key != null && texts.TryGetValue(key, out text))
                return text;
            // Buttons that show only their appended text (a price) ask with an empty key.
            if (!string.IsNullOrEmpty(key))
                Debug.Log("LanguageManager: missing key " + key);
            return null;
        }
    }
}
