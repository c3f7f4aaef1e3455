/*
 * Plays both tutorials in the Game scene. With "Tutorial" set, the in-game tutorial steps through
 * its texts to a three-star game over and sets "TutorialComplete". Without it, the slide tutorial
 * shows four slides before the countdown and sets "Tutorial" to 1. Say compares screen text with
 * LanguageManager's value for a key, so the checks hold in either language.
 */
using System.Linq;
using SmartLocalization;
using UnityEngine;
using Xunit;

/// <summary>The in-game tutorial (GameController's steps) and the slide tutorial (TutorialScript).</summary>
public class TutorialTests : GameTest
{
    static string Say(string key) => LanguageManager.Instance.GetTextValue(key);

    [Fact]
    public void InGameTutorialRunsToThreeStarsAndIsSaved()
    {
        Start("Game", () => PlayerPrefs.SetInt("Tutorial", 1));
        // 3.5 s takes the scene past the countdown into the first step.
        Host.Wait(3.5f);
        Assert.Equal(Say("Tutorial1"), Text("TutorialText"));
        Assert.False(Shown("Axe"));

        Assert.True(Host.Tap("Stick"));
        Assert.True(Shown("Axe"));
        Assert.Equal(Say("Tutorial2"), Text("TutorialText"));
        Assert.False(Shown("Power"));

        // The tutorial light lies halfway to MaxLightPosition (1.5); the tutorial axe does not wobble.
        Assert.True(Host.Drag("Stick", 0.75f, 0, 0.2f));
        Assert.True(Shown("Power"));

        // A drag of 0 with a 0.8 s hold then strikes the light and scores 100.
        Assert.True(Host.Drag("Stick", 0, 0, 0.8f));
        Host.Wait(0.5f);
        Assert.Equal(100, GameController.CurrentSessionScore);
        Assert.Equal(Say("Tutorial3"), Text("TutorialText"));

        // After the third text, one tap ends the tutorial round with three stars and saves 100 to
        // FullScore.
        Assert.True(Host.Tap("Stick"));
        Host.Wait(2);
        Assert.True(Shown("GameOver"));
        Assert.Equal(3, Enumerable.Range(1, 3).Count(i => Shown("Star" + i)));
        Assert.Equal(1, PlayerPrefs.GetInt("TutorialComplete"));
        Assert.Equal(100, AntiCheat.GetInt("FullScore", 0));

        // A replay after completion starts a normal round: not in the tutorial, with the timer at
        // "0:59".
        Assert.True(Host.Tap("GameOverReplay"));
        Host.Wait(3.2f);
        Assert.False(GameController.InTutorial);
        Assert.Equal("0:59", Text("TimeLabel"));
    }

    [Fact]
    public void SlideTutorialShowsFourSlidesThenTheCountdown()
    {
        Start("Game");
        Assert.True(Shown("Slide1"));
        for (int slide = 2; slide <= 4; slide++)
        {
            Assert.True(Host.Tap("SlideTutorial"));
            Assert.True(Shown("Slide" + slide));
        }
        // The countdown waits until the fifth tap closes the slides.
        Assert.False(Shown("Countdown3"));
        Assert.True(Host.Tap("SlideTutorial"));
        Assert.False(Shown("SlideTutorial"));
        Assert.True(Shown("Countdown3"));
        Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
    }
}
