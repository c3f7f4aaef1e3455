using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in holds global state (scene, input, time, prefs).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: a fresh install (prefs in memory) each time, the log captured, the statics that carry intent
/// between scenes cleared, and the game driven through the player's host.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly List<string> Log = new List<string>();

    protected GameTest()
    {
        Engine.Output = Log.Add;
        PlayerPrefs.File = null;
        ButtonsHandlerScript.ToGame = ButtonsHandlerScript.ToMenu = ButtonsHandlerScript.LeaderBoard = false;
        ButtonsHandlerScript.NeedMobileCore = false;
        AxeProvider.NewAxe = false;
        GameController.Started = GameController.GoldMode = GameController.InTutorial = false;
        GameController.BonusCounter = 0;
        AxeScript.Lock = false;
        AxeScript.Timer = 0;
        Button.ButtonPressed = false;
        StickScript.Held = false;
        AntiCheat.encryptionKey = '\n';
    }

    /// <summary>Starts the player in a scene, with prefs set up before it loads.</summary>
    protected void Start(string scene, Action prefs = null)
    {
        prefs?.Invoke();
        Host.Start(scene);
    }

    protected static GameObject Find(string name) => Host.Find(name);
    protected static string Text(string name) => Find(name).GetComponent<TextMesh>().text;
    protected static bool Shown(string name) => Find(name) != null;
    protected bool Logged(string line) => Log.Any(l => l.Contains(line));

    public void Dispose()
    {
        Engine.Output = Console.WriteLine;
        Assert.Empty(Engine.Errors);
    }
}
