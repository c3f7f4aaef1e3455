using System;
using UnityEngine;

/// <summary>
/// The start: `Player [Scene]` reads commands from standard input, one a line (see README). PlayerPrefs live in the
/// file named by LUMBER_PREFS (player.prefs by default).
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string prefs = Environment.GetEnvironmentVariable("LUMBER_PREFS");
        Host.Start(args.Length > 0 ? args[0] : "MainMenu", string.IsNullOrEmpty(prefs) ? "player.prefs" : prefs);
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Engine.Print("> " + line);
            if (!Host.Run(line)) break;
        }
        return 0;
    }
}
