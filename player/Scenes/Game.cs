using UnityEngine;

/// <summary>
/// The Game scene (index 3), built in code: the round (timer, log, light, axe, stick, power meter), the 3-2-1
/// countdown, the pause and game-over dialogs and the in-game tutorial's text; the slide tutorial when the player
/// starts here.
/// </summary>
public static class GameScene
{
    /// <summary>Set by the host when the player starts in this scene: then it holds the slide tutorial.</summary>
    public static bool SlideTutorial;

    const float LogY = -1f, PartWidth = 0.8f;

    public static void Build()
    {
        ButtonsHandlerScript handler = Shared.Basics();
        Camera camera = Camera.main;
        Shared.AxeProvider();

        WoodmaterialProvider wood = Kit.Tagged("WoodMaterialProvider", "WoodMaterialProvider").AddComponent<WoodmaterialProvider>();
        wood.Materials = new[] { Kit.Material("Oak"), Kit.Material("Birch"), Kit.Material("Pine"), Kit.Material("Maple") };
        wood.GoldMaterials = new[] { Kit.Material("Gold1"), Kit.Material("Gold2"), Kit.Material("Gold3"), Kit.Material("Gold4") };

        GameObject engine = Kit.Tagged("GameController", "GameController");
        GameController c = engine.AddComponent<GameController>();
        c.MaxScoreForHit = 100;
        c.ScoresForStars = new[] { 500, 1500, 3000 };
        // From the second gold log on (the first one still counts the streak).
        c.GoldModeRatio = new[] { 6, 8, 10 };
        c.MoneyKoefficient = 0.1f;
        c.TimeIncreaseValue = 2;
        c.TimeIcnreaseScore = 80;
        c.StartGoldWoodIndex = 5;
        c.FirstGoldWoodDecreasePower = 0.8f;
        c.FirstGoldWoodDecreaseAccuracy = 0.8f;
        c.LastGoldWoodDecreasePower = 0.9f;
        c.LastGoldWoodDecreaseAccuracy = 0.9f;
        c.MinGoldWoodPower = 15;
        c.MinGoldWoodAccuracy = 1.5f;
        // The axe reaches 2.5 either side and the log 2.4: the light always lies on the log within reach.
        c.MinLightPosition = -1.5f;
        c.MaxLightPosition = 1.5f;

        // The round's UI is in the scene as laid out; the round's start hides it until the countdown is over.
        c.Light = Kit.Obj("Light", null, 0, LogY);
        c.Light.AddComponent<Projector>();
        c.Particles = Kit.Obj("Particles", c.Light);
        c.WoodPrototype = Log();

        c.TimeLabel = Kit.Text("TimeLabel", null, 0, 5.6f);
        c.TimeLabel.GetComponent<MeshRenderer>().sharedMaterial = Kit.Material("TimerFont");
        TimerSettings timer = c.TimeLabel.AddComponent<TimerSettings>();
        timer.DefaultTime = 60;
        timer.StartAlertTime = 10;
        c.TimeLabel.AddComponent<Animator>().AddClip(Kit.Clip("TimerAnimation", 0.5f, true));

        // The meter: a bar of height 1 in PowerParameters' space (scaled to 3 units), the mark at the needed power.
        c.Power = Kit.Obj("Power", null, 3f, -1.5f);
        c.PowerParameters = Kit.Obj("PowerParameters", c.Power);
        c.PowerParameters.transform.localScale = new Vector3(1, 3, 1);
        PowerScript power = c.PowerParameters.AddComponent<PowerScript>();
        power.Period = 1;
        power.Indicator = Kit.Sprite("PowerIndicator", c.PowerParameters, 0, 0, 0.3f, 1f);
        power.Mark = Kit.Sprite("PowerMark", c.PowerParameters, 0, 0, 0.5f, 0.05f);

        c.PauseButton = Kit.Button("Pause", null, 2.9f, 5.7f, DialogType.MainGame, ButtonName.Pause, null, 0.9f, 0.9f).gameObject;

        c.Stick = Kit.Sprite("Stick", null, 0, -4.2f, Shared.Width, 4.4f, true, false);
        StickScript stick = c.Stick.AddComponent<StickScript>();
        stick.CurrentCamera = camera;
        // With the axe's reach of 2.5, a drag of DX world units moves the axe DX.
        stick.Range = 2.5f;

        c.Bonus = Kit.Prefab(Kit.Text("Bonus", null, 0, 3f));
        c.TutorialText = Kit.Text("TutorialText", null, 0, 4f, "", false);

        GameObject pause = Pause();
        c.GameOverInstance = GameOver();
        GameObject countdown = Countdown();

        handler.gameEngine = engine;
        handler.PauseInstance = pause;
        handler.GameOverInstance = c.GameOverInstance;
        handler.Instance321 = countdown;

        if (SlideTutorial)
        {
            GameObject slides = Kit.Obj("SlideTutorial");
            Kit.Box(slides, Shared.Width, Shared.Height);
            TutorialScript t = slides.AddComponent<TutorialScript>();
            t.CurrentCamera = camera;
            t.Instance321 = countdown;
            t.Sprites = new GameObject[4];
            for (int i = 0; i < 4; i++)
            {
                t.Sprites[i] = Kit.Sprite("Slide" + (i + 1), slides, 0, 0, Shared.Width, Shared.Height, false, false);
                Kit.Label("Slide" + (i + 1) + "Text", t.Sprites[i], 0, -3f, "Slide" + (i + 1));
            }
        }
    }

    /// <summary>The log: six parts along x (scale x = width) in a container that appears; the root shows the stick.</summary>
    static GameObject Log()
    {
        GameObject root = Kit.Obj("Log", null, 0, LogY);
        GameObject container = Kit.Obj("WoodContainer", root);
        container.AddComponent<Animator>();
        WoodScript wood = root.AddComponent<WoodScript>();
        wood.WoodContainer = container;
        wood.WoodParts = new GameObject[6];
        Material bark = Kit.Material("Oak");
        for (int i = 0; i < 6; i++)
        {
            GameObject part = Kit.Model("LogPart" + i, container, bark, (i - 2.5f) * PartWidth);
            part.transform.localScale = new Vector3(PartWidth, 0.8f, 0.8f);
            part.AddComponent<Rigidbody>();
            wood.WoodParts[i] = part;
        }
        root.AddComponent<WoodPrefScript>();
        return Kit.Prefab(root);
    }

    /// <summary>Steps 3, 2, 1: each shows for a second and hands over to the next; the last starts the round.</summary>
    static GameObject Countdown()
    {
        GameObject root = Kit.Obj("Countdown");
        GameObject next = null;
        for (int n = 1; n <= 3; n++)
        {
            GameObject step = Kit.Text("Countdown" + n, root, 0, 1f, n.ToString(), n == 3);
            Animator a = step.AddComponent<Animator>();
            a.defaultClip = "Show";
            a.AddClip(Kit.Clip("Show", 1f).Event(1f, "Complete"));
            Animation321Script s = step.AddComponent<Animation321Script>();
            s.NextObject = next;
            s.NeedSound = n < 3;
            next = step;
        }
        return Kit.Prefab(root);
    }

    static GameObject Pause()
    {
        GameObject g = Kit.Sprite("PauseDialog", null, 0, 0, Shared.Width, Shared.Height, false, false);
        Kit.Label("PauseTitle", g, 0, 3.5f, "PauseTitle");
        Kit.Button("PausePlay", g, 0, 2f, DialogType.Pause, ButtonName.Play, "Resume", 3f);
        Kit.Button("PauseReplay", g, 0, 0.8f, DialogType.Pause, ButtonName.Replay, "Replay", 3f);
        Kit.Button("PauseMenu", g, 0, -0.4f, DialogType.Pause, ButtonName.Menu, "Menu", 3f);
        Kit.Button("PauseTutorial", g, 0, -1.6f, DialogType.Pause, ButtonName.Tutorial, "Tutorial", 3f);
        return g;
    }

    static GameObject GameOver()
    {
        GameObject g = Kit.Sprite("GameOver", null, 0, 0, Shared.Width, Shared.Height, false, false);
        GameOverScript s = g.AddComponent<GameOverScript>();
        s.TitleEn = Kit.Text("TitleEn", g, 0, 4.6f, "Time's up!");
        s.TitleRu = Kit.Text("TitleRu", g, 0, 4.6f, "Время вышло!");
        s.Stars = new GameObject[3];
        for (int i = 0; i < 3; i++) s.Stars[i] = Kit.Text("Star" + (i + 1), g, (i - 1) * 1.6f, 3.2f, "★", false);
        s.ResultLabel = Kit.Text("Result", g, 0, 2f);
        s.ResultTexts = new[] { "Result0", "Result1", "Result2", "Result3" };
        s.EarnLabel = Kit.Label("Earned", g, 0, 1f, "Earned");
        s.MoneyLabel = Kit.Text("GameOverCoins", g, 0, 0.3f);
        s.ScoreLabel = Kit.Text("GameOverScore", g, 0, -0.4f);
        s.ShareButton = Kit.Button("GameOverShare", g, 1.2f, -0.4f, DialogType.GameOver, ButtonName.Share, null, 0.7f, 0.7f).gameObject;
        Kit.Button("GameOverReplay", g, -1.5f, -1.5f, DialogType.GameOver, ButtonName.Replay, "Replay");
        Kit.Button("GameOverMenu", g, 1.5f, -1.5f, DialogType.GameOver, ButtonName.Menu, "Menu");
        // Each star after the first comes in with its sound.
        Animator a = g.AddComponent<Animator>();
        a.defaultClip = "Stars";
        a.AddClip(Kit.Clip("Stars", 2f).Event(0.6f, "NewStar").Event(1.1f, "NewStar").Event(1.6f, "NewStar"));
        return g;
    }
}
