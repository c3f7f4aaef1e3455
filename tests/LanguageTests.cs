/*
 * Checks localisation by the system language. LANG selects Russian or English texts in the menu
 * and leaderboard, and German falls back to English. The second test checks that every key the
 * scenes use exists in both resx files. WithLang removes LC_ALL and LC_MESSAGES so that LANG alone
 * decides, and restores all three variables afterwards, even when the run throws. The key test
 * loads every scene in both languages, collects keys by reflection from scene objects and the
 * prefabs they reference, and compares them with the data names in the Languages folder beside the
 * test binaries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

public class LanguageTests : GameTest
{
    /// <summary>Runs with the machine's language set by LANG alone, then puts the settings back.</summary>
    static void WithLang(string lang, Action run)
    {
        // The old values are saved in the same order as names, so the finally loop can restore
        // each one; null restores an unset variable.
        string[] names = { "LANG", "LC_ALL", "LC_MESSAGES" };
        string[] old = names.Select(Environment.GetEnvironmentVariable).ToArray();
        try
        {
            // Under POSIX locale order, LC_ALL and LC_MESSAGES override LANG, so both are cleared.
            Environment.SetEnvironmentVariable("LC_ALL", null);
            Environment.SetEnvironmentVariable("LC_MESSAGES", null);
            Environment.SetEnvironmentVariable("LANG", lang);
            run();
        }
        finally
        {
            for (int i = 0; i < names.Length; i++) Environment.SetEnvironmentVariable(names[i], old[i]);
        }
    }

    [Theory]
    [InlineData("ru_RU.UTF-8", "Нажми, чтобы начать", "Расколи полено!", "TitleRu", "TitleEn")]
    [InlineData("en_US.UTF-8", "Tap to start", "Chop the Log!", "TitleEn", "TitleRu")]
    [InlineData("de_DE.UTF-8", "Tap to start", "Chop the Log!", "TitleEn", "TitleRu")]
    public void TheSystemLanguageChoosesTheTexts(string lang, string tapToStart, string title, string shown, string hidden)
    {
        WithLang(lang, () =>
        {
            Start("MainMenu");
            Assert.Equal(tapToStart, Text("TapToStartLabel"));
            Assert.Equal(title, Text("GameTitle"));
            Host.Tap("TapToStart");
            Assert.True(Shown(shown));
            Assert.False(Shown(hidden));
            // Loading the leaderboard in the same language checks its "Board"-prefixed title
            // objects follow the same choice.
            Start("LeaderBoard");
            Assert.True(Shown("Board" + shown));
            Assert.False(Shown("Board" + hidden));
        });
    }

    /// <summary>Keys held by scene objects and the prefabs they reach: *Key string fields and ResultTexts.</summary>
    static void CollectKeys(GameObject g, HashSet<string> keys, HashSet<GameObject> seen)
    {
        // Add returns false for an object already visited, so shared prefabs and reference cycles
        // are walked once. Null entries are skipped.
        if (g == null || !seen.Add(g)) return;
        foreach (Transform child in g.transform) CollectKeys(child.gameObject, keys, seen);
        foreach (Component c in g.GetComponents<Component>())
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                object v = f.GetValue(c);
                // Only public instance fields count: non-empty strings in fields whose names end
                // in "Key", the whole ResultTexts array, and GameObject references, which are
                // followed recursively.
                if (v is string s && f.Name.EndsWith("Key") && s != "") keys.Add(s);
                else if (v is string[] texts && f.Name == "ResultTexts") keys.UnionWith(texts);
                else if (v is GameObject o) CollectKeys(o, keys, seen);
                else if (v is GameObject[] list) foreach (GameObject e in list) CollectKeys(e, keys, seen);
            }
    }

    [Fact]
    public void EveryKeyTheScenesUseIsInBothLanguageFiles()
    {
        // Keys the scripts read by name.
        var keys = new HashSet<string> { "GameTitle", "ShareMessage", "Tutorial1", "Tutorial2", "Tutorial3", "Tutorial4", "LockedKey" };
        // keys is shared across both languages and every scene, so the final check covers the
        // union of all of them.
        foreach (string lang in new[] { "en_US.UTF-8", "ru_RU.UTF-8" })
            WithLang(lang, () =>
            {
                foreach (string scene in new[] { "MainMenu", "AxeShop", "ClothShop", "Game", "LeaderBoard", "Test" })
                {
                    Start(scene);
                    // seen starts empty for each scene because Start replaces the scene objects.
                    var seen = new HashSet<GameObject>();
                    foreach (GameObject g in Engine.SceneObjects) CollectKeys(g, keys, seen);
                }
            });
        // Any "missing key" line logged during a load fails the test before the files are read.
        Assert.DoesNotContain(Log, l => l.Contains("missing key"));
        foreach (string code in new[] { "en", "ru" })
        {
            // Each data element's name attribute is one key. A failure lists the missing keys with
            // their file code, for example "ru: Tutorial4".
            var have = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Languages", "Language." + code + ".resx"))
                .Root.Elements("data").Select(d => (string)d.Attribute("name")).ToHashSet();
            Assert.Empty(keys.Where(k => !have.Contains(k)).Select(k => code + ": " + k));
        }
    }
}
