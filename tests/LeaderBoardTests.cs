/*
 * Runs the leaderboard scene against a local score server: submitting scores through the name
 * dialog, paging through ranks by swipe and by dot, and the no-connection state. ScoreServerScope
 * starts the server on a loopback port and points http_proxy at it, so the scene's requests reach
 * it. Each test holds the scope in a using declaration, so the server stops and the old proxy
 * setting returns even when an assertion fails. Rows are read from the NameLine components on
 * objects named Row1, Row2 and so on.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The score server stand-in on a free loopback port, reached through http_proxy while in use.</summary>
public sealed class ScoreServerScope : IDisposable
{
    /// <summary>
    /// Server.Start returns the port used to build the proxy URL below.
    /// </summary>
    public readonly ScoreServer Server = new ScoreServer();
    /// <summary>
    /// Read at construction, so Dispose restores the earlier value, including an unset one.
    /// </summary>
    readonly string old = Environment.GetEnvironmentVariable("http_proxy");

    public ScoreServerScope() => Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + Server.Start());

    public void Dispose()
    {
        // In the down-server test this stops a server that test has already stopped.
        Server.Stop();
        Environment.SetEnvironmentVariable("http_proxy", old);
    }
}

public class LeaderBoardTests : GameTest
{
    static string Row(int i) => Find("Row" + i).GetComponent<NameLine>().Name.GetComponent<TextMesh>().text;
    static string RowScore(int i) => Find("Row" + i).GetComponent<NameLine>().Score.GetComponent<TextMesh>().text;
    static bool CupShown(int i) => Find("Row" + i).GetComponent<NameLine>().Cup.GetComponent<SpriteRenderer>().enabled;
    static Color Dot(int i) => Find("Dot#" + i).GetComponent<SpriteRenderer>().color;

    /// <summary>A player of this install posts through the scene's name dialog.</summary>
    void Submit(string name, int score)
    {
        Start("LeaderBoard", () =>
        {
            // Clearing the prefs file inside setup makes each submission a fresh install. Bob and
            // Alice therefore register separately, and Alice gets ID 2.
            PlayerPrefs.File = null;
            AntiCheat.SetInt("FullScore", score);
        });
        Assert.True(Shown("NameDialog"));
        // A Share with no typed name leaves the dialog open.
        Host.Tap("Share");
        Assert.True(Shown("NameDialog"));
        Host.Type(name);
        Host.Tap("Share");
        // The wait lets the post and the reload finish before anything is read.
        Host.Wait(0.2f);
    }

    [Fact]
    public void SubmittedScoresLoadBestFirstWithTheOwnRank()
    {
        using var server = new ScoreServerScope();
        Submit("Bob", 2500);
        Submit("Alice", 1200);

        Assert.False(Shown("NameDialog"));
        Assert.Equal("Alice", PlayerPrefs.GetString("Name"));
        Assert.Equal(2, PlayerPrefs.GetInt("ID"));
        Assert.Equal(1200, AntiCheat.GetInt("LastPostedScore", 0));
        // Bob's 2500 ranks above Alice's 1200, and row 3 stays empty. The player's own line shows
        // "2. Alice".
        Assert.Equal(new[] { "Bob", "Alice", "" }, new[] { Row(1), Row(2), Row(3) }.Select(r => r.Trim()));
        Assert.Equal("2500", RowScore(1));
        Assert.Equal("1200", RowScore(2));
        Assert.Equal("4. ", Row(4));
        Assert.Equal("2. Alice", Text("YourName"));
        Assert.Equal("1200", Text("YourScore"));
        Assert.False(Shown("NoConnection"));
        Assert.Equal(5, Engine.SceneObjects.Count(g => g.name == "Dot" && g.activeInHierarchy));
        Assert.True(CupShown(1));
    }

    [Fact]
    public void SwipeAndDotChangeThePage()
    {
        using var server = new ScoreServerScope();
        Start("LeaderBoard", () =>
        {
            PlayerPrefs.SetString("Name", "Alice");
            AntiCheat.SetInt("FullScore", 0);
        });
        Host.Wait(0.2f);
        Assert.False(Shown("NameDialog"));
        Assert.Equal(Color.white, Dot(1));

        // A leftward drag of 3 moves one page on. The first row becomes rank 11, so each page
        // holds ten rows, and the cup is shown only on rank 1. The current page's dot is white and
        // the others gray.
        Host.Drag("TouchArea", -3, 0);
        Host.Wait(1);
        Assert.Equal("11. ", Row(1));
        Assert.False(CupShown(1));
        Assert.Equal(Color.white, Dot(2));
        Assert.Equal(Color.gray, Dot(1));

        // Dot 5 jumps to ranks 41 and up, and a rightward drag steps back one page to rank 31 with
        // dot 4 lit.
        Host.Tap("Dot#5");
        Host.Wait(1);
        Assert.Equal("41. ", Row(1));

        Host.Drag("TouchArea", 3, 0);
        Host.Wait(1);
        Assert.Equal("31. ", Row(1));
        Assert.Equal(Color.white, Dot(4));
    }

    [Fact]
    public void WithTheServerDownTheNoConnectionLabelStays()
    {
        using var server = new ScoreServerScope();
        // Stopping the server before the scene loads makes the high-score request through the
        // proxy fail.
        server.Server.Stop();
        Start("LeaderBoard", () => PlayerPrefs.SetString("Name", "Alice"));
        Host.Wait(0.5f);
        Assert.Equal("No connection", Text("NoConnection"));
        Assert.True(Logged("There was an error getting the high score"));
        // Paging and Back still work with no rows loaded.
        Host.Drag("TouchArea", -3, 0);
        Host.Tap("Back");
        Assert.Equal("MainMenu", Engine.LoadedLevelName);
    }
}
