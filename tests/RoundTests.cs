/*
 * Plays rounds in the Game scene with both tutorial flags set, so the countdown starts at once.
 * The tests cover the scoring falloff, the bonus streak, gold mode, pause and game over.
 * StartRound waits out the countdown. Aim removes the axe's wobble and places the light. Hit drags
 * the stick, holds to charge, lets go and waits for the next log. To reach a state quickly, tests
 * set GameController's statics such as the timer, the session score and the streak, which GameTest
 * resets before every test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A round in the Game scene (tutorials done) and the rules it rests on.</summary>
public class RoundTests : GameTest
{
    /// <summary>
    /// The controller is looked up by tag on each use, so it follows a reloaded scene.
    /// </summary>
    static GameController C => GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();

    /// <summary>The Game scene with both tutorials seen: the countdown starts at once; waits it out.</summary>
    void StartRound(System.Action prefs = null)
    {
        Start("Game", () =>
        {
            PlayerPrefs.SetInt("Tutorial", 1);
            PlayerPrefs.SetInt("TutorialComplete", 1);
            prefs?.Invoke();
        });
        Assert.True(Shown("Countdown3"));
        // 3.2 s covers the three-second countdown with a margin.
        Host.Wait(3.2f);
    }

    /// <summary>The light at x, and the axe without its wobble so that a drag of dx puts it at dx.</summary>
    static void Aim(float x)
    {
        // With zero amplitude the axe sits exactly at the drag offset, so the distance to the
        // light is exact.
        C.Axe.GetComponent<AxeScript>().FluctuationAmplitude = 0;
        // Keeps the current accuracy and moves only the light's x.
        C.SetLightParameters(GameController.CurrenAccuracy, x);
    }

    /// <summary>Drags the stick by dx, holds, lets go, and waits for the next log's stick.</summary>
    static void Hit(float dx, float hold = 0.8f)
    {
        // Drag reports whether the stick was reached. The tests treat a 0.8 s hold as a full
        // strike and a 0.1 s hold as too weak.
        Assert.True(Host.Drag("Stick", dx, 0, hold));
        Host.Wait(0.5f);
    }

    [Fact]
    public void RoundFromCountdownToGameOverSavesTotals()
    {
        StartRound(() => { AntiCheat.SetInt("FullMoney", 50); AntiCheat.SetInt("FullScore", 1000); });
        Assert.Equal("0:59", Text("TimeLabel"));
        Assert.True(Logged("Music: game_music"));

        // Aiming at the light's own x must score above zero.
        Hit(C.Light.transform.position.x);
        int score = GameController.CurrentSessionScore, money = GameController.CurrentSessionMoney;
        Assert.True(score > 0);
        Assert.True(Logged("Sound: impact"));
        Assert.True(Shown("ScoreMessage"));

        // 64 s outlasts the round, including the time one good hit adds.
        Host.Wait(64);
        Assert.True(Shown("GameOver"));
        Assert.False(Shown("TimeLabel"));
        // The stopwatch sound plays exactly once as time runs out.
        Assert.Single(Log, l => l == "Sound: stopwatch");
        // The round's totals are added to the saved ones: 1000 + score and 50 + money.
        Assert.Equal(1000 + score, AntiCheat.GetInt("FullScore", 0));
        Assert.Equal(50 + money, AntiCheat.GetInt("FullMoney", 0));
        Assert.Equal("q " + score, Text("GameOverScore"));
        Assert.Equal("q " + money, Text("GameOverCoins"));
    }

    [Fact]
    public void PauseHoldsTheRoundUntilPlayAndItsButtonsLeadOn()
    {
        StartRound();
        Host.Tap("Pause");
        float timer = GameController.GameTimer;
        Host.Wait(2);
        Assert.Equal(timer, GameController.GameTimer);
        Assert.False(Shown("TimeLabel"));
        Host.Tap("PausePlay");
        Assert.True(Shown("TimeLabel"));
        Assert.True(GameController.GameTimer < timer);

        Host.Tap("Pause");
        Host.Tap("PauseReplay");
        Assert.True(Shown("Countdown3"));
        Host.Wait(3.2f);
        Host.Tap("Pause");
        Host.Tap("PauseMenu");
        Assert.Equal("MainMenu", Engine.LoadedLevelName);

        StartRound();
        Host.Tap("Pause");
        Host.Tap("PauseTutorial");
        Host.Wait(3.2f);
        Assert.True(GameController.InTutorial);
        Assert.True(Shown("TutorialText"));
    }

    [Fact]
    public void GameOverShareGoesToTheLeaderBoard()
    {
        StartRound();
        // A timer just above zero ends the round within the wait.
        GameController.GameTimer = 0.01f;
        Host.Wait(1);
        Host.Tap("GameOverShare");
        Assert.Equal("LeaderBoard", Engine.LoadedLevelName);
    }

    [Theory]
    [InlineData(500, 0)]
    [InlineData(501, 1)]
    [InlineData(3000, 2)]
    [InlineData(3001, 3)]
    public void StarsNeedAScorePastTheThreshold(int score, int stars)
    {
        StartRound();
        // The thresholds are strict. A score of exactly 500 earns no star and exactly 3000 earns
        // two; the "missed" sound plays only with no stars.
        GameController.CurrentSessionScore = score;
        GameController.GameTimer = 0.01f;
        Host.Wait(2.5f);
        Assert.True(Shown("GameOver"));
        Assert.Equal(stars, Enumerable.Range(1, 3).Count(i => Shown("Star" + i)));
        Assert.Equal(stars == 0, Logged("Sound: missed"));
    }

    // Accuracy 3: the lit width is 0.36 and the axe is measured a quarter of it (0.09) to the left; past the lit
    // half-width the score falls off over the axe's reach less that half-width (2.32).
    [Theory]
    [InlineData(0f, 0.09f, 100)]
    [InlineData(0f, 0.24f, 100)]
    [InlineData(0f, 1.2096f, 60)]
    [InlineData(1f, 0.21f, 70)]
    [InlineData(1.5f, -1f, 0)]
    public void ScoreFallsOffWithDistanceToTheLight(float light, float dx, int expected)
    {
        // Worked case: with the light at 1 and a drag of 0.21, the axe is measured at 0.12, 0.88
        // from the light. That is 0.70 past the half-width of 0.18, and 0.70 / 2.32 ≈ 0.30 of the
        // falloff, leaving 70. With the light at 1.5 and a drag of -1, the axe is 2.41 past the
        // half-width, beyond 2.32, so the score is 0.
        StartRound();
        Aim(light);
        Hit(dx);
        Assert.Equal(expected, GameController.CurrentSessionScore);
        // Scores of 80 or more also add "\n+2sec" to the message.
        Assert.Equal(expected.ToString() + (expected >= 80 ? "\n+2sec" : ""), Text("ScoreMessage"));
    }

    // Up and right to the full: the offset (2.5, 2.5) is cut back to the reach (2.5), to x 1.77.
    [Fact]
    public void AStickPastTheRimKeepsTheAxeAtTheReach()
    {
        StartRound();
        Aim(1.68f);
        // The offset's length is about 3.54, scaled down to 2.5, which gives x = 2.5 / √2 ≈ 1.77.
        // Measured 0.09 to the left, that is 1.68, right on the light.
        Assert.True(Host.Drag("Stick", 2.5f, 2.5f, 0.8f));
        Assert.Equal(100, GameController.CurrentSessionScore);
    }

    [Fact]
    public void ThirdHitInARowDoublesAndHitsAddTime()
    {
        StartRound();
        Aim(0);
        // With a streak of 2, the next hit is doubled: 100 becomes 200 with "x2". The timer ends
        // up 2 s higher than the elapsed time alone would leave it, within 0.05.
        GameController.BonusCounter = 2;
        float start = Time.time, timer = GameController.GameTimer;
        Hit(0.09f);
        Assert.Equal(200, GameController.CurrentSessionScore);
        Assert.Equal("200\n+2sec", Text("ScoreMessage"));
        Assert.Equal("x2", Text("Bonus"));
        Assert.Equal(timer - (Time.time - start) + 2, GameController.GameTimer, 0.05);

        Aim(0);
        // A 60-point hit then adds 60 unmultiplied for 260, clears the streak and hides the Bonus
        // label.
        Hit(1.2096f);
        Assert.Equal(260, GameController.CurrentSessionScore);
        Assert.Equal(0, GameController.BonusCounter);
        Assert.False(Shown("Bonus"));
    }

    [Fact]
    public void WeakHitFailsAndResetsTheStreak()
    {
        StartRound();
        // A streak of 5 turns gold mode on within one frame.
        GameController.BonusCounter = 5;
        Host.Frames(1);
        Assert.True(GameController.GoldMode);
        // A 0.1 s hold misses: no score, streak and gold mode cleared, power back to 30.
        Hit(0.09f, 0.1f);
        Assert.True(Logged("Sound: axe_miss"));
        Assert.Equal(0, GameController.CurrentSessionScore);
        Assert.Equal(0, GameController.BonusCounter);
        Assert.False(GameController.GoldMode);
        Assert.Equal(30, GameController.CurrentPower);
    }

    /// <summary>
    /// Reads the material of the first part of the idle log, which gold mode changes.
    /// </summary>
    static string LogMaterial => C.IdleWood.GetComponent<WoodScript>().WoodParts[0].renderer.material.name;

    [Fact]
    public void GoldModeComesWithTheStreakAndGoesWhenItBreaks()
    {
        StartRound();
        Aim(0);
        // The multiplier follows the streak: a streak of 4 makes 100 into 400, and the next two
        // hits add 500 and 600 for 1500, shown as "x6".
        GameController.BonusCounter = 4;
        Hit(0.09f);
        Assert.Equal(400, GameController.CurrentSessionScore);
        Assert.True(GameController.GoldMode);
        Assert.Equal(21, GameController.CurrentPower);
        Assert.Equal(2.16f, GameController.CurrenAccuracy, 0.001f);
        Assert.Equal("Gold1", LogMaterial);

        Aim(0);
        Hit(0.09f);
        Assert.Equal(900, GameController.CurrentSessionScore);
        Assert.Equal(18, GameController.CurrentPower);
        Assert.Equal("Gold2", LogMaterial);

        Aim(0);
        Hit(0.09f);
        Assert.Equal(1500, GameController.CurrentSessionScore);
        Assert.Equal("x6", Text("Bonus"));

        Aim(1.5f);
        // A hit that scores 0, as in the falloff case, breaks the streak. Gold mode ends, power
        // returns to 30 and the log loses its gold material.
        Hit(-1f);
        Assert.False(GameController.GoldMode);
        Assert.Equal(30, GameController.CurrentPower);
        Assert.DoesNotContain("Gold", LogMaterial);
    }
}
