/*
 * Walks the main menu: a new player naming themselves, a saved name going straight to the menu,
 * Back and Escape down to quitting, and the interstitial shown when coming back from another
 * scene. Taps, keys and typed text go through Host. Where the timing between taps matters, pointer
 * frames are driven directly through Engine.
 */
using UnityAndroid;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void NewUserNamesThemselvesOnTheWayToTheMenu()
    {
        // Naming registers the player with the score server, which gives the first player ID 1.
        using var server = new ScoreServerScope();
        Start("MainMenu");
        // The viewport width is 6.4 / 7.2 ≈ 0.889, compared to three decimals.
        Assert.Equal(6.4f / 7.2f, Camera.main.rect.width, 3);
        Assert.True(Shown("TapToStart"));
        Assert.False(Shown("Character"));

        Host.Tap("TapToStart");
        Assert.True(Shown("NameField"));
        // With an empty field, EnterName keeps the field open and saves no name.
        Host.Tap("EnterName");
        Assert.True(Shown("NameField"));
        Assert.False(PlayerPrefs.HasKey("Name"));

        Host.Type("Alexandra the Lumberjack");
        Host.Tap("EnterName");
        // The 24-character name is cut to its first 20 characters.
        Assert.Equal("Alexandra the Lumber", PlayerPrefs.GetString("Name"));
        Assert.Equal(1, PlayerPrefs.GetInt("ID"));
        Assert.False(Shown("NameField"));
        Assert.True(Shown("Play"));
        Assert.True(Shown("Character"));
        Assert.Equal("q0", Text("Coins"));
    }

    [Fact]
    public void SavedNameGoesStraightToTheMenu_BackReturnsAndQuits()
    {
        Start("MainMenu", () => PlayerPrefs.SetString("Name", "Alice"));
        // A second tap within the button's delay: one callback, and the button gets its size back.
        GameObject credits = Find("Credits");
        Vector3 size = credits.transform.localScale;
        // Projects the centre of the collider to the screen, so the raw pointer events land on the
        // button.
        Vector3 p = Camera.main.WorldToScreenPoint(credits.transform.TransformPoint(credits.GetComponent<BoxCollider2D>().center));
        // Two press and release pairs, each spread over two frames; the second lands within the
        // button's delay.
        for (int i = 0; i < 2; i++)
        {
            Engine.SetPointer(true, p);
            Engine.Frame();
            Engine.SetPointer(false, p);
            Engine.Frame();
        }
        Host.Wait(0.4f);
        Assert.Equal(size, credits.transform.localScale);
        Assert.True(Shown("CreditsText"));
        Host.Key("Escape");
        Assert.True(Shown("TapToStart"));

        Host.Tap("TapToStart");
        Assert.True(Shown("Play"));
        Host.Tap("Character");
        Assert.True(Find("Character").GetComponent<Animation>().IsPlaying("TapReaction"));
        Assert.True(Logged("Sound: you_can_better_voice"));

        Host.Tap("Back");
        Assert.True(Shown("TapToStart"));
        Host.Tap("TapToStart");
        // Escape from the menu returns to the start screen without quitting, and a second Escape
        // there requests quit.
        Host.Key("Escape");
        Assert.False(Shown("Play"));
        Assert.False(Engine.QuitRequested);
        Host.Key("Escape");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void ReturningToTheMenuShowsTheInterstitialUntilClosed()
    {
        // Coming back from LeaderBoard shows the interstitial over the menu, and Escape closes it.
        Start("LeaderBoard");
        Host.Tap("Back");
        Assert.True(Shown("MobileCore"));
        Assert.False(Shown("Character"));
        Assert.False(Shown("Play"));
        Assert.True(Logged("MobileCore: interstitial shown"));
        Host.Key("Escape");
        Assert.True(Shown("Character"));
        Assert.True(Shown("Play"));

        Host.Tap("Leaderboard");
        Host.Tap("Back");
        Assert.False(Shown("Play"));
        // The second return shows the interstitial again. An INTERSTITIAL_QUIT response from the
        // Android object closes it just as Escape does.
        MobileCoreScript.mMobilecoreAndroid.Respond(ResponseTypeAndroid.INTERSTITIAL_QUIT);
        Assert.True(Shown("Play"));
    }
}
