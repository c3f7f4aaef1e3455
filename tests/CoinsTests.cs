/*
 * Checks the coins dialog opened from the menu's plus button: what each reward pays, which rewards
 * pay only once, and that the payouts reach both the saved total and the menu's coin label.
 * OpenCoins seeds a saved name so that TapToStart goes straight to the menu, then opens the
 * dialog. Coins are read back from the AntiCheat "FullMoney" key.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class CoinsTests : GameTest
{
    /// <summary>The menu with a saved name, the coins dialog opened from the panel.</summary>
    void OpenCoins(Action prefs = null)
    {
        Start("MainMenu", () =>
        {
            PlayerPrefs.SetString("Name", "Alice");
            prefs?.Invoke();
        });
        Host.Tap("TapToStart");
        Host.Tap("MoneyPlus");
        Assert.True(Shown("NeedMoney"));
        Assert.False(Shown("Character"));
        Assert.False(Shown("Play"));
    }

    /// <summary>
    /// The default of 0 covers an install that has never saved money.
    /// </summary>
    static int Coins => AntiCheat.GetInt("FullMoney", 0);
    int Count(string line) => Log.Count(l => l.Contains(line));
    /// <summary>
    /// The tests treat alpha 1 as an available reward and 0.5 as one already used.
    /// </summary>
    static float Alpha(string button) => Find(button).GetComponent<SpriteRenderer>().color.a;

    [Fact]
    public void FacebookPaysOncePerDay()
    {
        // The last post is dated yesterday in yyyy-MM-dd form, so today's post is allowed. Two
        // taps post once and pay 30 once, then the button dims.
        OpenCoins(() => PlayerPrefs.SetString("facebook", DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd")));
        Assert.Equal(1f, Alpha("BtnFacebook"));
        Host.Tap("BtnFacebook");
        Host.Tap("BtnFacebook");
        Assert.Equal(30, Coins);
        Assert.Equal(1, Count("Facebook: posted"));
        Assert.Equal(0.5f, Alpha("BtnFacebook"));
    }

    [Fact]
    public void RatingPaysOnlyTheFirstTime()
    {
        OpenCoins();
        // Both taps open the market, giving two log lines, but only the first pays 50.
        Host.Tap("BtnRate");
        Host.Tap("BtnRate");
        Assert.Equal(2, Count("RateUs: opened market://"));
        Assert.Equal(50, Coins);
        Assert.Equal(0.5f, Alpha("BtnRate"));
    }

    [Fact]
    public void TwitterAndVideoRewardsReachTheSavedCoinsAndThePanel()
    {
        OpenCoins(() => AntiCheat.SetInt("FullMoney", 5));
        Host.Tap("BtnTweeter");
        Host.Tap("BtnTweeter");
        Host.Tap("BtnVideo");
        Assert.True(Logged("Twitter: posted \"I'm splitting logs"));
        Assert.True(Logged("AdColony: reward video"));
        // Two tweets pay 20 each and the video pays 10: 5 + 40 + 10 = 55.
        int expected = 5 + 2 * 20 + 10;
        Assert.Equal(expected, Coins);

        Host.Key("Escape");
        Assert.False(Shown("NeedMoney"));
        Assert.True(Shown("Character"));
        // The panel's coin label is checked only after half a second, so the wait comes before the
        // read.
        Host.Wait(0.5f);
        Assert.Equal("q" + expected, Text("Coins"));
    }
}
