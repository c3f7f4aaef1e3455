/*
 * Checks how the saved total score sets the level when the main menu loads, and that the level-up
 * dialog opens once. The cases fix the thresholds: 499 gives level 0, 500 gives 1, 2999 gives 2
 * and 3000 gives 3. The level is written to the AntiCheat "CurrentLevel" key on load, and on a
 * fresh install the level-up dialog shows whenever that level is above 0.
 */
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    [Theory]
    [InlineData(499, 0)]
    [InlineData(500, 1)]
    [InlineData(2999, 2)]
    [InlineData(3000, 3)]
    public void TheSavedScoreSetsTheLevel(int score, int level)
    {
        Start("MainMenu", () =>
        {
            PlayerPrefs.SetString("Name", "Alice");
            AntiCheat.SetInt("FullScore", score);
        });
        // The level is stored before any tap.
        Assert.Equal(level, AntiCheat.GetInt("CurrentLevel", 0));
        Assert.Equal(level > 0, Shown("LevelUp"));
        Host.Tap("TapToStart");
        Assert.Equal(level.ToString(), Text("Level"));
        Assert.Equal((level + 1).ToString(), Text("NextLevel"));
        // LevelScore shows the score over the next level's threshold, taken from LevelScores[level
        // + 1]; a score of 500 reads "500/" followed by LevelScores[2].
        int next = GameObject.FindGameObjectWithTag("LevelsController").GetComponent<LevelsController>().LevelScores[level + 1];
        Assert.Equal(score + "/" + next, Text("LevelScore"));
    }

    [Fact]
    public void TheLevelUpDialogOpensOnceWithWhatUnlocked()
    {
        // Back from a round that took the total past level 2's score.
        Start("MainMenu", () =>
        {
            PlayerPrefs.SetString("Name", "Alice");
            // A total of 1600 with level 1 stored means the total passed level 2 this round.
            // ToMenu and NeedMobileCore are set as they would be after a round, and the level-up
            // dialog still takes the place of the interstitial.
            AntiCheat.SetInt("FullScore", 1600);
            AntiCheat.SetInt("CurrentLevel", 1);
            ButtonsHandlerScript.ToMenu = ButtonsHandlerScript.NeedMobileCore = true;
        });
        Assert.True(Shown("LevelUp"));
        Assert.False(Shown("MobileCore"));
        Assert.Equal("2", Text("LevelUpLevel"));
        // The UnlockedItems row must hold one child for each axe and each cloth unlocked at the
        // new level.
        int unlocked = GameObject.FindGameObjectWithTag("AxeProvider").GetComponent<AxeProvider>().UnlockedOnLevel().Count
            + GameObject.FindGameObjectWithTag("ClothProvider").GetComponent<ClothProvider>().UnlockedOnLevel().Count;
        Assert.True(unlocked > 0);
        Assert.Equal(unlocked, Find("UnlockedItems").transform.childCount);

        Host.Tap("LevelUpClose");
        Assert.False(Shown("LevelUp"));
        Assert.True(Find("Character").GetComponent<Animation>().IsPlaying("NewLevel"));
        Assert.True(Logged("Sound: level_up"));
        // Closing stores level 2, so the reload at the end opens no dialog.
        Assert.Equal(2, AntiCheat.GetInt("CurrentLevel", 0));

        // The lock of the axe that level 2 unlocks is open in the shop.
        Host.Tap("AxeShop");
        // Broadaxe is the axe the test expects level 2 to unlock: it shows Buy instead of Locked.
        Host.Tap("AxeButtonBroadaxe");
        Assert.True(Shown("Buy"));
        Assert.False(Shown("Locked"));

        Start("MainMenu");
        Assert.False(Shown("LevelUp"));
    }
}
