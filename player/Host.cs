using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The Unity player's part: registers the scenes, starts the first one, runs frames at a fixed time step and
/// delivers touches, keys and typed text. The command loop and the tests both drive the game through it.
/// </summary>
public static class Host
{
    const float Settle = 0.4f;
    static bool registered;

    /// <summary>A new session in the scene named; prefs come from the file, or stay as they are in memory.</summary>
    public static void Start(string firstScene = "MainMenu", string prefsFile = null)
    {
        Engine.Reset();
        Engine.Platform = RuntimePlatform.Android;
        if (prefsFile != null) PlayerPrefs.File = prefsFile;
        if (!registered)
        {
            Engine.RegisterScene("MainMenu", MainMenuScene.Build);
            Engine.RegisterScene("AxeShop", AxeShopScene.Build);
            Engine.RegisterScene("ClothShop", ClothShopScene.Build);
            Engine.RegisterScene("Game", GameScene.Build);
            Engine.RegisterScene("LeaderBoard", LeaderBoardScene.Build);
            Engine.RegisterScene("Test", TestScene.Build);
            registered = true;
        }
        // The slide tutorial's object is in the Game scene only when the player starts there.
        GameScene.SlideTutorial = firstScene == "Game";
        Engine.LoadScene(firstScene);
        GameScene.SlideTutorial = false;
        Engine.Frame();
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count && !Engine.QuitRequested; i++) Engine.Frame();
    }

    public static void Wait(float seconds) => Frames(Mathf.RoundToInt(seconds / Engine.FrameTime));

    /// <summary>The active object of that name ("Name#2" for the second one), preferring one that can be tapped.</summary>
    public static GameObject Find(string spec)
    {
        int index = 1;
        int hash = spec.LastIndexOf('#');
        if (hash > 0 && int.TryParse(spec.Substring(hash + 1), out int i)) { index = i; spec = spec.Substring(0, hash); }
        List<GameObject> found = Engine.SceneObjects.Where(g => g.name == spec && g.activeInHierarchy).ToList();
        List<GameObject> tappable = found.Where(Tappable).ToList();
        if (tappable.Count >= index) return tappable[index - 1];
        return found.Count >= index ? found[index - 1] : null;
    }

    static bool Tappable(GameObject g)
    {
        BoxCollider2D box = g.GetComponent<BoxCollider2D>();
        Button button = g.GetComponent<Button>();
        return box != null && box.enabled && (button == null || button.enabled);
    }

    static Vector3 ScreenPoint(GameObject g)
    {
        BoxCollider2D box = g.GetComponent<BoxCollider2D>();
        Vector3 world = box != null ? g.transform.TransformPoint(box.center) : g.transform.position;
        return Camera.main.WorldToScreenPoint(world);
    }

    /// <summary>Touches the object's collider centre and lifts the finger the next frame.</summary>
    public static bool Tap(string name)
    {
        GameObject g = Find(name);
        if (g == null) return false;
        Vector3 p = ScreenPoint(g);
        Engine.SetPointer(true, p);
        Engine.Frame();
        Engine.SetPointer(false, p);
        Engine.Frame();
        Wait(Settle);
        return true;
    }

    /// <summary>Presses on the object, moves by dx, dy world units over a tenth of a second, holds, lets go.</summary>
    public static bool Drag(string name, float dx, float dy, float hold = 0)
    {
        GameObject g = Find(name);
        if (g == null) return false;
        Camera camera = Camera.main;
        Vector3 start = ScreenPoint(g);
        Vector3 world = camera.ScreenToWorldPoint(start);
        Engine.SetPointer(true, start);
        Engine.Frame();
        const int steps = 3;
        Vector3 p = start;
        for (int i = 1; i <= steps; i++)
        {
            p = camera.WorldToScreenPoint(world + new Vector3(dx * i / steps, dy * i / steps, 0));
            Engine.SetPointer(true, p);
            Engine.Frame();
        }
        Frames(Mathf.RoundToInt(hold / Engine.FrameTime));
        Engine.SetPointer(false, p);
        Engine.Frame();
        Wait(Settle);
        return true;
    }

    public static bool Key(string name)
    {
        if (!Enum.TryParse(name, true, out KeyCode key)) return false;
        Engine.SetKey(key, true);
        Engine.Frame();
        Engine.SetKey(key, false);
        Engine.Frame();
        Wait(Settle);
        return true;
    }

    public static void Type(string text)
    {
        Engine.Type(text);
        Engine.Frame();
    }

    /// <summary>Each active text and each tappable object by name, and the text fields drawn.</summary>
    public static List<string> Screen()
    {
        var lines = new List<string> { "scene " + Engine.LoadedLevelName };
        foreach (GameObject g in Engine.SceneObjects.Where(g => g.activeInHierarchy))
        {
            TextMesh t = g.GetComponent<TextMesh>();
            Renderer r = g.GetComponent<Renderer>();
            if (t != null && !string.IsNullOrEmpty(t.text) && (r == null || r.enabled))
                lines.Add("text " + g.name + ": " + t.text.Replace("\n", " / "));
            if (Tappable(g)) lines.Add("button " + g.name);
            // What the eye sees in a round: where the light falls and where the blade is.
            Projector light = g.GetComponent<Projector>();
            if (light != null) lines.Add(string.Format(CultureInfo.InvariantCulture, "light {0} x={1:0.00} width={2:0.00}", g.name, g.transform.position.x, light.orthographicSize * 0.12f));
            AxeScript axe = g.GetComponent<AxeScript>();
            if (axe != null && axe.enabled && axe.ParentForMoving != null)
                lines.Add(string.Format(CultureInfo.InvariantCulture, "axe {0} x={1:0.00}", g.name, axe.ParentForMoving.transform.position.x));
        }
        foreach (string f in Engine.GuiFields) lines.Add("field: " + f);
        return lines;
    }

    /// <summary>One command line; false when the player should stop.</summary>
    public static bool Run(string line)
    {
        string[] w = line.Trim().Split(' ', 2);
        string arg = w.Length > 1 ? w[1].Trim() : "";
        string[] a = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float F(int i, float d) => a.Length > i ? float.Parse(a[i], CultureInfo.InvariantCulture) : d;
        bool ok = true;
        switch (w[0])
        {
            case "": break;
            case "tap": ok = Tap(arg); break;
            case "drag": ok = a.Length >= 3 && Drag(a[0], F(1, 0), F(2, 0), F(3, 0)); break;
            case "type": Type(arg); break;
            case "key": ok = Key(arg); break;
            case "wait": Wait(F(0, 1)); break;
            case "screen": foreach (string s in Screen()) Engine.Print(s); break;
            case "quit": return false;
            default: Engine.Print("unknown command: " + w[0]); break;
        }
        if (!ok) Engine.Print("nothing to do: " + line);
        return !Engine.QuitRequested;
    }
}
