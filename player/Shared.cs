/*
 * Builds in code the objects and prefabs that several scenes share: the camera, the sound player,
 * the loader, the buttons handler, the axe and clothes catalogues, the character, the top panel,
 * the levels and the coins dialog. Fixed tables such as AxeData, ClothData and ClipNames drive the
 * builders, so each row becomes one prefab with its components and settings filled in. Many
 * objects are tagged because other code finds them by tag: LevelsController looks up
 * ButtonsHandler, AxeProvider and ClothProvider, and Strike looks up GameController. The order of
 * calls in ShopPanels keeps those lookups working. Positions are world units in a view 12.8 tall,
 * centred on the origin.
 */
using UnityEngine;

/// <summary>
/// Scene objects and prefabs that several scenes hold: camera, sounds, loader, buttons handler, the axes, the
/// clothes, the character, the up panel with the levels, and the coins dialog.
/// </summary>
public static class Shared
{
    /// <summary>
    /// Width and Height are in a 9:16 ratio (7.2 / 12.8 = 0.5625); Camera shows exactly Height
    /// vertically, and the coins dialog is sized to both.
    /// </summary>
    public const float Width = 7.2f, Height = 12.8f;

    public static Camera Camera()
    {
        GameObject g = Kit.Tagged("MainCamera", "Camera");
        // At z -10 the camera sits in front of everything placed at z 0.
        g.transform.position = new Vector3(0, 0, -10);
        Camera c = g.AddComponent<Camera>();
        // Orthographic size is half the visible height, so 6.4 gives a view from y -6.4 to 6.4.
        c.orthographicSize = Height / 2;
        return c;
    }

    // Named as SoundsController's table lists them.
    static readonly string[] ClipNames =
    {
        "stopwatch", "axe_miss_1", "axe_miss_2", "axe_miss_3", "three_two_one", "impact", "lucky_shot_1", "lucky_shot_2",
        "lucky_shot_3", "nice", "countdown_step", "great_end_1", "great_end_2", "missed", "uwuw", "star_1", "star_2", "money",
        "button_tap", "cloth_category_tap", "cloth_put_on", "refresh_money", "owned_axe_selected", "axe_buy", "pause",
        "page_change", "level_up", "idle_normal", "confirm_to_axe_voice", "you_can_better_voice", "new_gloves", "new_hat",
        "new_jacket", "new_head", "new_pants", "new_shoes"
    };

    public static SoundsController Sounds()
    {
        SoundsController s = Kit.Tagged("SoundsController", "SoundsController").AddComponent<SoundsController>();
        // A clip's position in ClipNames is the index that PlaySound, IN_GAME_SOUNDS and SoundKeys
        // use: 18 is button_tap (SoundKeys.ButtonTap), and 1 to 3 are the axe_miss clips GetRandom
        // picks from. Inserting a name shifts every later sound.
        s.Clips = System.Array.ConvertAll(ClipNames, n => new AudioClip(n));
        s.MenuMusic = new AudioClip("menu_music");
        // There is only one background track, so PlayBackground(index) works only with index 0.
        s.Backgrounds = new[] { new AudioClip("game_music") };
        return s;
    }

    public static void Loader() => Kit.Tagged("LoadLevelProgress", "LoadLevelProgress").AddComponent<LoadLevelProgress>();

    /// <summary>Camera, sounds, loader and the buttons handler (with the score client) that every scene holds.</summary>
    public static ButtonsHandlerScript Basics()
    {
        Camera();
        Sounds();
        Loader();
        GameObject g = Kit.Tagged("ButtonsHandler", "ButtonsHandler");
        g.AddComponent<HSController>();
        ButtonsHandlerScript h = g.AddComponent<ButtonsHandlerScript>();
        h.MainMenuScene = "MainMenu";
        h.AxeShopScene = "AxeShop";
        h.ClothShopScene = "ClothShop";
        h.GameScene = "Game";
        h.LeaderBoardScene = "LeaderBoard";
        return h;
    }

    // name, power, accuracy, wobble, wobble speed, price, unlock level, character model
    static readonly (string name, int power, float accuracy, float wobble, float speed, int price, int level, int model)[] AxeData =
    {
        ("Hatchet", 30, 3f, 0.15f, 2f, 0, 0, 0),
        ("Woodsman", 40, 3.5f, 0.12f, 2f, 200, 0, 1),
        ("Splitter", 50, 4f, 0.1f, 2.5f, 500, 1, 2),
        ("Broadaxe", 60, 4.5f, 0.08f, 2.5f, 1000, 2, 0),
        ("Bearded", 70, 5f, 0.06f, 3f, 2000, 3, 1),
        ("Golden", 85, 6f, 0.04f, 3f, 5000, 4, 2),
    };

    /// <summary>
    /// One prefab per axe: root (MainAxeScript) → holder that AxeScript moves → the axe model, whose Hit and Fail clips
    /// bring the blade down on the log.
    /// </summary>
    public static GameObject[] Axes()
    {
        var axes = new GameObject[AxeData.Length];
        for (int i = 0; i < axes.Length; i++)
        {
            // Each AxeData row becomes one prefab. Unlock levels 0 to 4 stay within the levels
            // LevelsController can report (up to 6), and model values stay below 3, the number of
            // CharacterAxe models that Character builds.
            var d = AxeData[i];
            GameObject root = Kit.Obj("Axe" + d.name);
            // The holder is the ParentForMoving that AxeScript moves while aiming; Strike reads
            // its world x as the place where the blade falls.
            GameObject holder = Kit.Obj("AxeHolder", root);
            // One material per axe, named after it, serves both as the model's material and as
            // AxeMaterial.
            Material material = Kit.Material(d.name);
            GameObject model = Kit.Model("Axe", holder, material);
            Animator animator = model.AddComponent<Animator>();
            animator.defaultClip = "Idle";
            animator.AddClip(Kit.Clip("Idle", 1f, true));
            // Strike fires at 0.25 s, halfway through the swing. Hit then sends StartWood at 0.3
            // s, and both clips end on CompleteAnimation at their full 0.5 s.
            animator.AddClip(Kit.Clip("Hit", 0.5f).Event(0.25f, Strike).Event(0.3f, "StartWood").Event(0.5f, "CompleteAnimation"));
            animator.AddClip(Kit.Clip("Fail", 0.5f).Event(0.25f, Strike).Event(0.5f, "CompleteAnimation"));
            AxeScript axe = model.AddComponent<AxeScript>();
            // Aim limits: x runs from -2.5 to 2.5 around the default 0 at y -0.5, and the vertical
            // range is -1.5 to 2.
            axe.DefaultPosition = new Vector3(0, -0.5f, 0);
            axe.MinPosition = new Vector3(-2.5f, -0.5f, 0);
            axe.MaxPosition = new Vector3(2.5f, -0.5f, 0);
            axe.MinVertPosition = new Vector3(0, -1.5f, 0);
            axe.MaxVertPosition = new Vector3(0, 2f, 0);
            axe.ParentForMoving = holder;
            axe.Power = d.power;
            axe.Accuracy = d.accuracy;
            axe.FluctuationAmplitude = d.wobble;
            axe.FluctuationSpeed = d.speed;
            axe.AxeMaterial = material;
            axe.Price = d.price;
            axe.UnlockLevel = d.level;
            axe.ModelIndex = d.model;
            // Label keys follow the axe name, e.g. AxeSplitterTitle and AxeSplitterText for the
            // third row.
            axe.FirstLabelKey = "Axe" + d.name + "Title";
            axe.SecondLabelKey = "Axe" + d.name + "Text";
            // ScoreMessage runs once per axe, so each axe prefab carries its own message prefab.
            model.AddComponent<Destroing>().ScoreMessage = ScoreMessage();

            GameObject button = Kit.Sprite("AxeButton" + d.name, null, 0, 0, 1.2f, 1.2f, true);
            SlideButtonScript slide = button.AddComponent<SlideButtonScript>();
            // The selected sprite is slightly larger than the button (1.3 against 1.2), and the
            // lock sits small in the lower right corner; SlideButtonScript.SetActive switches
            // them.
            slide.SelectedSprite = Kit.Sprite("Selected", button, 0, 0, 1.3f, 1.3f);
            slide.LockSprite = Kit.Sprite("Lock", button, 0.3f, -0.3f, 0.4f, 0.4f);
            // The same button prefab goes on AxeScript and on MainAxeScript, so the shop strip and
            // LevelsController's unlock row show the same icon.
            axe.ShopButton = Kit.Prefab(button);
            MainAxeScript main = root.AddComponent<MainAxeScript>();
            main.Model = model;
            main.Button = axe.ShopButton;
            axes[i] = Kit.Prefab(root);
        }
        return axes;
    }

    static GameObject ScoreMessage()
    {
        GameObject g = Kit.Text("ScoreMessage", null, 0, 1.5f);
        // The message rises and goes, as its clip in the editor does.
        Animation a = g.AddComponent<Animation>();
        // The event at the clip's end (1 s) destroys the copy that was shown.
        a.AddClip(Kit.Clip("Rise", 1f).Event(1f, go => Object.Destroy(go)));
        g.AddComponent<ScoreMessagePlayer>();
        return Kit.Prefab(g);
    }

    /// <summary>The blade comes down: the log part under it (or none, past the log's ends) is hit.</summary>
    static void Strike(GameObject axe)
    {
        // In a scene with no GameController-tagged object, or with no idle log, the blow touches
        // nothing and no collision message is sent.
        GameObject controller = GameObject.FindGameObjectWithTag("GameController");
        if (controller == null) return;
        GameObject log = controller.GetComponent<GameController>().IdleWood;
        if (log == null) return;
        float blade = axe.GetComponent<AxeScript>().ParentForMoving.transform.position.x;
        GameObject hit = null;
        // A part is hit when the blade lies within half the part's world width of its centre. For
        // example, a part at x 1 with width 0.8 spans 0.6 to 1.4, so a blade at 1.3 hits it. Null
        // and inactive parts are skipped, and if several parts match, the last one in WoodParts
        // wins.
        foreach (GameObject part in log.GetComponent<WoodScript>().WoodParts)
            if (part != null && part.activeInHierarchy && Mathf.Abs(part.transform.position.x - blade) <= part.transform.lossyScale.x / 2f)
                hit = part;
        // Calls the model's OnCollisionEnter handlers with the struck part, as a collision with
        // that part would.
        if (hit != null) axe.SendMessage("OnCollisionEnter", new Collision(hit));
    }

    // category, item name, price, unlock level, character model
    static readonly string[] Categories = { "Head", "Hat", "Jacket", "Pants", "Shoes", "Gloves" };
    /// <summary>
    /// One array per category, in Categories order. Each first item costs 0 and unlocks at level 0.
    /// Model values stay below the count of that part's models in Character: 3 hats and 2 of each
    /// other part.
    /// </summary>
    static readonly (string name, int price, int level, int model)[][] ClothData =
    {
        new[] { ("Lumberjack", 0, 0, 0), ("Bearded", 150, 1, 1), ("Redhead", 300, 2, 0) },
        new[] { ("Cap", 0, 0, 0), ("Beanie", 120, 0, 1), ("Helmet", 400, 2, 2) },
        new[] { ("Plaid", 0, 0, 0), ("Vest", 200, 1, 1), ("Coat", 500, 3, 0) },
        new[] { ("Jeans", 0, 0, 0), ("Overalls", 180, 1, 1), ("Cargo", 350, 2, 0) },
        new[] { ("Boots", 0, 0, 0), ("Sneakers", 100, 0, 1), ("Winter", 300, 2, 0) },
        new[] { ("Work", 0, 0, 0), ("Leather", 90, 0, 1), ("Mittens", 250, 1, 0) },
    };

    public static ClothProvider ClothProvider()
    {
        GameObject g = Kit.Tagged("ClothProvider", "ClothProvider");
        // The object stays inactive while ClothProvider's lists are filled and is activated only
        // at the end. In Unity, Awake on an inactive object waits until activation, so it then
        // sees the filled lists.
        g.SetActive(false);
        ClothProvider p = g.AddComponent<ClothProvider>();
        var lists = new GameObject[Categories.Length][];
        for (int c = 0; c < Categories.Length; c++)
        {
            lists[c] = new GameObject[ClothData[c].Length];
            for (int i = 0; i < lists[c].Length; i++)
            {
                var d = ClothData[c][i];
                // Item names join the category and the item, e.g. HatBeanie, and name the object,
                // its material and its image.
                string name = Categories[c] + d.name;
                GameObject item = Kit.Obj(name);
                ClothItem ci = item.AddComponent<ClothItem>();
                ci.Price = d.price;
                ci.UnlockLevel = d.level;
                ci.ModelIndex = d.model;
                ci.ClothMaterial = Kit.Material(name);
                ci.Image = Kit.Prefab(Kit.Sprite(name, null, 0, 0, 1f, 1f));
                lists[c][i] = Kit.Prefab(item);
            }
        }
        // lists is indexed like Categories, so reordering Categories would hand items to the wrong
        // field.
        p.Heads = lists[0]; p.Hats = lists[1]; p.Jakets = lists[2]; p.Pants = lists[3]; p.Shoes = lists[4]; p.Gloves = lists[5];
        p.Icons = new GameObject[Categories.Length];
        for (int c = 0; c < Categories.Length; c++)
        {
            // The category icons get no LockSprite; SlideButtonScript allows for that.
            GameObject icon = Kit.Sprite("Category" + Categories[c], null, 0, 0, 1f, 1f, true);
            icon.AddComponent<SlideButtonScript>().SelectedSprite = Kit.Sprite("Selected", icon, 0, 0, 1.1f, 1.1f);
            p.Icons[c] = Kit.Prefab(icon);
        }
        g.SetActive(true);
        return p;
    }

    public static AxeProvider AxeProvider()
    {
        GameObject g = Kit.Tagged("AxeProvider", "AxeProvider");
        // Axes() builds new prefabs on every call, so this provider gets its own six.
        g.AddComponent<AxeProvider>().Axes = Axes();
        return g.GetComponent<AxeProvider>();
    }

    /// <summary>The character with its clips and one model per axe and clothes model; taps on it react.</summary>
    public static GameObject Character(Camera camera, float x = 0, float y = 0)
    {
        GameObject g = Kit.Obj("Character", null, x, y);
        Kit.Box(g, 2f, 4f);
        Animation a = g.AddComponent<Animation>();
        a.AddClip(Kit.Clip("IdleNormal", 2f));
        a.AddClip(Kit.Clip("IdleAction", 1.5f));
        a.AddClip(Kit.Clip("TapReaction", 1f));
        a.AddClip(Kit.Clip("NewAxeReaction", 2f));
        a.AddClip(Kit.Clip("NewLevel", 2f));
        foreach (string clip in new[] { "NewHat", "NewJacket", "NewPants", "NewShoes", "NewGloves" })
            a.AddClip(Kit.Clip(clip, 1.2f));
        CharacterScript s = g.AddComponent<CharacterScript>();
        s.StartActionTimeMin = 3f;
        s.StartActionTimeMax = 6f;
        s.CurrentCamera = camera;
        s.Axes = Models(g, "CharacterAxe", 3);
        s.Body = Models(g, "CharacterHead", 2);
        s.Hat = Models(g, "CharacterHat", 3);
        s.Jacket = Models(g, "CharacterJacket", 2);
        s.Pants = Models(g, "CharacterPants", 2);
        s.Boots = Models(g, "CharacterShoes", 2);
        s.Glove = Models(g, "CharacterGloves", 2);
        return g;
    }

    static GameObject[] Models(GameObject parent, string name, int count)
    {
        var models = new GameObject[count];
        // Each model gets its index appended to its name, e.g. CharacterHat0 to CharacterHat2.
        for (int i = 0; i < count; i++) models[i] = Kit.Model(name + i, parent, Kit.Material(name));
        return models;
    }

    /// <summary>LevelScores: the total score each level needs.</summary>
    public static LevelsController Levels(GameObject levelLabel = null, GameObject itemsContainer = null)
    {
        LevelsController l = Kit.Tagged("LevelsController", "LevelsController").AddComponent<LevelsController>();
        // With these eight scores, CurrentLevel tops out at 6 (20000), since 40000 only serves as
        // level 6's target. A FullScore of 2000 gives level 2, and GetCurrentLevelProgress returns
        // (2000 - 1500) * 100 / (3000 - 1500) = 33.
        l.LevelScores = new[] { 0, 500, 1500, 3000, 6000, 10000, 20000, 40000 };
        // LevelLabel and ItemsContainer are read only in LevelsController.Start, after Awake has
        // opened the level-up dialog. Null defaults therefore hold only where the handler has no
        // LevelUpInstance or the level did not rise.
        l.LevelLabel = levelLabel;
        l.ItemsContainer = itemsContainer;
        // Icons of newly unlocked items sit 1.2 apart, centred on the container: three icons land
        // at x -1.2, 0 and 1.2.
        l.ItemSpacing = 1.2f;
        return l;
    }

    /// <summary>Coins, score, levels and the progress bar, with the coins button.</summary>
    public static GameObject UpPanel(GameObject parent)
    {
        // Placed at y 5.6, which is 0.8 below the top edge of the 6.4 half-height view.
        GameObject g = Kit.Tagged("UpPanel", "UpPanel", parent, 0, Height / 2 - 0.8f);
        UpPanelScript u = g.AddComponent<UpPanelScript>();
        u.MoneyLabel = Kit.Text("Coins", g, -2.6f, 0.3f);
        u.Scorelabel = Kit.Text("TotalScore", g, 0, 0.3f);
        u.CurrentLevelLabel = Kit.Text("Level", g, -2.2f, -0.4f);
        u.NextLevelLabel = Kit.Text("NextLevel", g, 2.2f, -0.4f);
        u.ExperienceLabel = Kit.Text("LevelScore", g, 0, -0.7f);
        GameObject bar = Kit.Obj("LevelProgress", g, 0, -0.4f);
        AxeProgressBar b = bar.AddComponent<AxeProgressBar>();
        u.ProgressBar = bar;
        b.Indicators = new GameObject[10];
        // Ten cells run from x -1.35 to 1.35, 0.3 apart and 0.28 wide, which leaves a 0.02 gap and
        // centres the bar on the panel.
        for (int i = 0; i < 10; i++) b.Indicators[i] = Kit.Sprite("LevelProgress" + i, bar, -1.35f + i * 0.3f, 0, 0.28f, 0.2f);
        Kit.Button("MoneyPlus", g, 2.6f, 0.3f, DialogType.Menu, ButtonName.MoneyPlus, null, 0.8f, 0.8f);
        return g;
    }

    /// <summary>
    /// What both shops hold: the basics, both providers (the character looks both up), the up panel with the levels,
    /// and the panels the coins dialog covers (the handler's MenuPanels) with Back to the menu.
    /// </summary>
    public static GameObject ShopPanels(out ButtonsHandlerScript handler)
    {
        handler = Basics();
        // The handler and both providers must exist before Levels: LevelsController.Awake looks up
        // ButtonsHandler by tag, and Start looks up AxeProvider and ClothProvider.
        AxeProvider();
        ClothProvider();
        UpPanel(null);
        Levels();
        GameObject panels = Kit.Obj("ShopPanels");
        // MenuPanels is the group the coins dialog covers; Back is made its child so it belongs to
        // that group.
        handler.MenuPanels = panels;
        Kit.Button<CloseButtonScript>("Back", panels, -2.7f, 4.3f, DialogType.Shop, ButtonName.Back, "Back", 1.6f);
        return panels;
    }

    /// <summary>The coins dialog (hidden): the four ways with their rewards, and Back.</summary>
    public static GameObject NeedMoney()
    {
        GameObject g = Kit.Sprite("NeedMoney", null, 0, 0, Width, Height, false, false);
        NeedMoney n = g.AddComponent<NeedMoney>();
        // [0] rating, [1] video (the amount the video reports), [2] Facebook, [3] Twitter
        n.Prices = new[] { 50, 10, 30, 20 };
        Kit.Label("NeedMoneyTitle", g, 0, 4f, "NeedMoneyTitle");
        Kit.Button<TwoStateButton>("BtnTweeter", g, 0, 2f, DialogType.NeedMoney, ButtonName.BtnTweeter, "NeedMoneyTwitter", 4f);
        // Only the Facebook and rate buttons are kept, because NeedMoney.Refresh switches just
        // those two to their second state.
        n.FacebookButton = Kit.Button<TwoStateButton>("BtnFacebook", g, 0, 0.8f, DialogType.NeedMoney, ButtonName.BtnFacebook, "NeedMoneyFacebook", 4f).gameObject;
        Kit.Button<TwoStateButton>("BtnVideo", g, 0, -0.4f, DialogType.NeedMoney, ButtonName.BtnVideo, "NeedMoneyVideo", 4f);
        n.RateButton = Kit.Button<TwoStateButton>("BtnRate", g, 0, -1.6f, DialogType.NeedMoney, ButtonName.BtnRate, "NeedMoneyRate", 4f).gameObject;
        // rows[i] is the y of the button for Prices[i]: rate -1.6, video -0.4, Facebook 0.8,
        // Twitter 2. Each reward text therefore lines up beside its button.
        float[] rows = { -1.6f, -0.4f, 0.8f, 2f };
        for (int i = 0; i < 4; i++) Kit.Text("Reward" + i, g, 2.6f, rows[i], "+q" + n.Prices[i]);
        Kit.Button<CloseButtonScript>("NeedMoneyBack", g, -2.6f, 5.5f, DialogType.NeedMoney, ButtonName.Back, "Back", 1.6f);
        return g;
    }
}

/// <summary>Plays the score message's clip once it is shown (the editor's animator would).</summary>
public class ScoreMessagePlayer : MonoBehaviour
{
    /// <summary>
    /// Plays Rise as soon as a copy starts, so its one-second life counts from when it is shown.
    /// </summary>
    void Start() => GetComponent<Animation>().Play("Rise");
}
