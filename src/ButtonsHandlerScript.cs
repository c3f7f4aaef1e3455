/*
 * Receives every button press as a dialog type plus a button name and acts on it. It shows and
 * hides panels, starts, pauses and restarts play, buys axes and clothes with the "FullMoney"
 * balance kept through AntiCheat, posts scores and loads scenes through LoadLevelProgress. The
 * static flags ToGame, ToMenu, LeaderBoard and NeedMobileCore carry scene changes across: a
 * handler sets them before loading, and Start in the next scene reads and clears them to pick its
 * first screen. Start also subscribes the social-post callbacks that credit money from
 * NeedMoney.Prices, and OnDestroy removes them.
 */
using UnityEngine;

public class ButtonsHandlerScript : MonoBehaviour
{
    public GameObject gameEngine;

    /// <summary>
    /// Dialog and panel objects set in the inspector; most handlers below only toggle these with
    /// SetActive.
    /// </summary>
    public GameObject PauseInstance;
    public GameObject GameOverInstance;
    public GameObject StartScreen;
    public GameObject MenuPanels;
    public GameObject LeaderBoardInstance;
    public GameObject SubmitInstance;
    public GameObject LevelUpInstance;
    public GameObject ClothShopInstance;
    public GameObject ClothShopRightPanel;
    public GameObject Character;
    public GameObject NeedMoneyInstance;
    public GameObject CreditsInstance;
    public GameObject MobileCore;
    public GameObject Instance321;

    float DelayTimer;
    GameObject NextDialog;

    /// <summary>
    /// Scene names handed to Loader.LoadLevel.
    /// </summary>
    public string GameScene;
    public string ClothShopScene;
    public string AxeShopScene;
    public string MainMenuScene;
    public string LeaderBoardScene;

    /// <summary>
    /// These statics outlive scene loads: a handler sets them just before Loader.LoadLevel, and
    /// Start in the loaded scene consumes them.
    /// </summary>
    public static bool ToGame;
    public static bool ToMenu;
    public static bool LeaderBoard;
    public static bool NeedMobileCore = false;

    static int GameOverCount = 0;

    LoadLevelProgress Loader;

    float Timer;
    GameController Controller;
    
    GameObject Current321Instance;

    void Update()
    {
    }

    /// <summary>
    /// Runs after a Twitter post. It adds NeedMoney.Prices[3] to the saved balance, passes the
    /// twitter key to SaveDay and redraws the dialog; with a balance of 100 and a price of 50 the
    /// stored balance becomes 150.
    /// </summary>
    void TwitterCallback()
    {
        if (NeedMoneyInstance == null)
            return;
        int CurrentMoney = AntiCheat.GetInt("FullMoney", 0);
        CurrentMoney += NeedMoneyInstance.GetComponent<NeedMoney>().Prices[3];
        AntiCheat.SetInt("FullMoney", CurrentMoney);
        NeedMoneyInstance.GetComponent<NeedMoney>().SaveDay(NeedMoney.Keys.twitter.ToString());
        NeedMoneyInstance.GetComponent<NeedMoney>().Refresh();
    }

    /// <summary>
    /// Same reward flow as the Twitter one, using Prices[2] and the facebook key.
    /// </summary>
    void FacebookCallback()
    {
        if (NeedMoneyInstance == null)
            return;
        int CurrentMoney = AntiCheat.GetInt("FullMoney", 0);
        CurrentMoney += NeedMoneyInstance.GetComponent<NeedMoney>().Prices[2];
        AntiCheat.SetInt("FullMoney", CurrentMoney);
        NeedMoneyInstance.GetComponent<NeedMoney>().SaveDay(NeedMoney.Keys.facebook.ToString());
        NeedMoneyInstance.GetComponent<NeedMoney>().Refresh();
    }

    /// <summary>
    /// The rating reward uses Prices[0] and stores the rate preference as 1 instead of calling
    /// SaveDay; the BtnRate case reads that flag.
    /// </summary>
    void RateUsCallback()
    {
        if (NeedMoneyInstance == null)
            return;
        int CurrentMoney = AntiCheat.GetInt("FullMoney", 0);
        CurrentMoney += NeedMoneyInstance.GetComponent<NeedMoney>().Prices[0];
        AntiCheat.SetInt("FullMoney", CurrentMoney);
        PlayerPrefs.SetInt(NeedMoney.Keys.rate.ToString(), 1);
        NeedMoneyInstance.GetComponent<NeedMoney>().Refresh();
    }

    public bool DialogsIsActive()
    {
        return false;
    }

    /// <summary>
    /// Brings back the character and menu panels that Start hides when it shows the MobileCore
    /// panel.
    /// </summary>
    public void CloseMobileCore()
    {
        Character.SetActive(true);
        MenuPanels.SetActive(true);
    }

    void Start()
    {
        // A LoadLevelProgress object must exist in every scene with this handler, because every
        // scene change below goes through it.
        Loader = GameObject.FindGameObjectWithTag("LoadLevelProgress").GetComponent<LoadLevelProgress>();
        if (Character != null)
            Character.SetActive(false);

        // Controller stays null in scenes without a GameController, and GotoGame and the pause
        // cases call into it.
        if (GameObject.FindGameObjectWithTag("GameController") != null)
            Controller = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();

        // A pending ToGame starts a round behind the countdown unless LeaderBoard is set; in that
        // case ToGame is left set.
        if ((ToGame) && (!LeaderBoard))
        {
            ToGame = false;
            GotoGame(true);
        }
        // Returning to the menu skips the start screen. The MobileCore panel replaces the
        // character and menus only when NeedMobileCore was set and the level-up dialog is not
        // showing.
        if (ToMenu)
        {
            ToMenu = false;
            StartScreen.SetActive(false);
            Character.SetActive(true);
            MenuPanels.SetActive(true);
            if (NeedMobileCore)
            {
                NeedMobileCore = false;
                if ((MobileCore != null) && (!LevelUpInstance.active))
                {
                    MobileCore.SetActive(true);
                    Character.SetActive(false);
                    MenuPanels.SetActive(false);
                }
            }
        }
        // LeaderBoard only affects this Start and is cleared after it.
        LeaderBoard = false;

        Facebook.Init("YOUR_FACEBOOK_APP_ID");
        // Handlers are added on every Start and removed in OnDestroy, so only the live scene's
        // handler is subscribed.
        Facebook.onPostedEvent += new System.Action(FacebookCallback);
        Twitter.onPostedEvent += new System.Action(TwitterCallback);
        RateUs.onPostedEvent += new System.Action(RateUsCallback);
        RateUs.Init(Links.GooglePlayLink);
        // Scenes with build index 0 to 2 play background music, and later ones stop it.
        if (Application.loadedLevel < 3)
            GameObject.FindGameObjectWithTag("SoundsController").GetComponent<SoundsController>().PlayBackground();
        else
            GameObject.FindGameObjectWithTag("SoundsController").GetComponent<SoundsController>().StopBackground();
    }

    void OnDestroy()
    {
        Facebook.onPostedEvent -= new System.Action(FacebookCallback);
        Twitter.onPostedEvent -= new System.Action(TwitterCallback);
        RateUs.onPostedEvent -= new System.Action(RateUsCallback);
    }

    void ActivateDialog(GameObject instance)
    {
        DelayTimer = 0.001f;
        NextDialog = instance;
    }

    /// <summary>
    /// With restarted true, a fresh round begins behind a new countdown object that replaces any
    /// previous one. With false, the paused round resumes by restoring the game flags and the main
    /// UI.
    /// </summary>
    void GotoGame(bool restarted = true)
    {
        if (restarted)
        {
            Destroy(Current321Instance);
            Current321Instance = (GameObject)Instantiate(Instance321);
            GameObject.FindGameObjectWithTag("SoundsController").GetComponent<SoundsController>().PlaySound((int)SoundKeys.ThreeTwoOne);
            Controller.PrepareForNewGame();
            Current321Instance.SetActive(true);
        }
        else
        {
            Button.ButtonPressed = true;
            GameController.Started = true;
            GameController.FromPause = true;
            Controller.SetMainUIEnabled(true);
        }
    }

    /// <summary>
    /// Dispatches first on the dialog, then on the button name, and pairs with no matching case do
    /// nothing. While DelayTimer is above zero, every press is dropped.
    /// </summary>
    public void ButtonHandler(DialogType Type, ButtonName Name)
    {
        if (DelayTimer > 0f)
            return;
        Debug.Log("Type: " + Type.ToString() + " Name: " + Name.ToString());
        // NeedMoney Back is handled here because the NeedMoney case below has no Back branch: the
        // dialog closes and the character and menu panels return.
        if ((Type == DialogType.NeedMoney) && (Name == ButtonName.Back))
        {
            NeedMoneyInstance.SetActive(false);
            if (Character != null)
                Character.SetActive(true);
            if (MenuPanels != null)
                MenuPanels.SetActive(true);
        }
        switch (Type)
        {
            // Closing the level-up dialog plays the level animation, then queues IdleNormal to
            // start once it finishes.
            case DialogType.LevelUp:
                LevelUpInstance.SetActive(false);
                
                Character.GetComponent<Animation>().Play("NewLevel");
                GameObject.FindGameObjectWithTag("SoundsController").GetComponent<SoundsController>().PlaySound((int)SoundKeys.LevelUp);
                GameObject.FindGameObjectWithTag("SoundsController").GetComponent<SoundsController>().PlaySound((int)SoundKeys.IdleNormal);
                Character.GetComponent<Animation>().PlayQueued("IdleNormal", QueueMode.CompleteOthers);
                break;
            case DialogType.Credits:
                CreditsInstance.SetActive(false);
                StartScreen.SetActive(true);
                break;
            case DialogType.NeedMoney:
                switch (Name)
                {
                    // The Twitter post is sent on every tap; the reward only arrives through
                    // TwitterCallback.
                    case ButtonName.BtnTweeter:
                        Twitter Tw = new Twitter();
                        Tw.PostMessage(SmartLocalization.LanguageManager.Instance.GetTextValue("ShareMessage") + " " + SmartLocalization.LanguageManager.Instance.GetTextValue("GameTitle"), true);
                        break;
                    case ButtonName.BtnFacebook:
                        // Facebook posts only when CheckDay allows it for the facebook key; the
                        // reward comes through FacebookCallback.
                        if (NeedMoneyInstance.GetComponent<NeedMoney>().CheckDay(NeedMoney.Keys.facebook.ToString()))
                            Facebook.PostMessage(SmartLocalization.LanguageManager.Instance.GetTextValue("ShareMessage") + " " + SmartLocalization.LanguageManager.Instance.GetTextValue("GameTitle"));
                        break;
                    case ButtonName.BtnVideo:
                        AdManager.GetInstance().PlayV4VCAd(AdManager.GetInstance().ZoneID);
                        break;
                    case ButtonName.BtnRate:
                        // Rate gets true only until the rating reward has been stored.
                        if (PlayerPrefs.GetInt(NeedMoney.Keys.rate.ToString(), 0) != 1)
                            RateUs.Rate(true);
                        else
                            RateUs.Rate(false); 
                        break;
                }
                break;
            case DialogType.LeaderBoard:
                switch (Name)
                {
                    // ToMenu and NeedMobileCore make the main menu scene open on the menu with the
                    // MobileCore panel.
                    case ButtonName.Back:
                        ToMenu = true;
                        NeedMobileCore = true;
                        LeaderBoardInstance.SetActive(false);
                        Loader.LoadLevel(MainMenuScene);
                        break;
                    case ButtonName.Share:
                        // An empty name leaves the submit dialog open. Otherwise the name is
                        // saved, the score is posted with the stored ID (0 if none was saved) and
                        // the leaderboard is filled and shown.
                        if (SubmitInstance.GetComponent<SubmitDialogScript>().Text.GetComponent<TextField>().stringToEdit == string.Empty)
                            break;
                        string PlayerName = SubmitInstance.GetComponent<SubmitDialogScript>().Text.GetComponent<TextField>().stringToEdit;
                        PlayerPrefs.SetString("Name", PlayerName);
                        int ID = PlayerPrefs.GetInt("ID");
                        StartCoroutine(GetComponent<HSController>().PostScores(PlayerName, AntiCheat.GetInt("FullScore", 0), ID));
                        SubmitInstance.SetActive(false);
                        LeaderBoardInstance.GetComponent<LeaderBoardScript>().enabled = true;
                        LeaderBoardInstance.GetComponent<LeaderBoardScript>().PrepareContent();
                        LeaderBoardInstance.GetComponent<LeaderBoardScript>().PageIndicator.GetComponent<PageIndicatorScript>().Activate(true);
                        break;
                }
                break;
            case DialogType.StartPage:
                switch (Name)
                {
                    // Back on the start page exits the application.
                    case ButtonName.Back:
                            Application.Quit();
                        break;
                }
                break;
            case DialogType.Shop:
                switch (Name)
                {
                    case ButtonName.Back:
                        ToMenu = true;
                        NeedMobileCore = true;
                        Loader.LoadLevel(MainMenuScene);
                        break;
                    case ButtonName.Buy:
                        // The axe index is the item shown in the lower swipe panel, and its price
                        // comes from that axe's model.
                        int CurrentSwipeItem = GameObject.FindGameObjectWithTag("LowerPanel").GetComponent<SwipeScript>().CurrentItemIndex;
                        AxeProvider provider = GameObject.FindGameObjectWithTag("AxeProvider").GetComponent<AxeProvider>();
                        AxeScript script = provider.Axes[CurrentSwipeItem].GetComponent<MainAxeScript>().Model.GetComponent<AxeScript>();
                        int CurrentMoney = AntiCheat.GetInt("FullMoney", 0);
                        // Buying needs at least the price: with 500 and a price of 300 the stored
                        // balance becomes 200, and with only 200 the NeedMoney dialog opens
                        // instead.
                        if (CurrentMoney >= script.Price)
                        {
                            CurrentMoney -= script.Price;
                            AntiCheat.SetInt("FullMoney", CurrentMoney);
                            GameObject.FindGameObjectWithTag("UpPanel").GetComponent<UpPanelScript>().Refresh();
                            // The unlock flag and the chosen axe are stored in PlayerPrefs; NewAxe
                            // makes CharacterScript play its reaction in its next Start.
                            PlayerPrefs.SetInt("Unlocked_" + CurrentSwipeItem.ToString(), 1);
                            AxeProvider.CurrentAxe = CurrentSwipeItem;
                            provider.UpdateModel();
                            PlayerPrefs.SetInt("CurrentAxe", CurrentSwipeItem);
                            AxeProvider.NewAxe = true;
                            GameObject.FindGameObjectWithTag("SoundsController").GetComponent<SoundsController>().PlaySound((int)SoundKeys.RefreshMoney);
                            GameObject.FindGameObjectWithTag("LowerPanel").GetComponent<SwipeScript>().SetAxe();
                            GameObject.FindGameObjectWithTag("SoundsController").GetComponent<SoundsController>().PlaySound((int)SoundKeys.AxeBuy);
                        }
                        else
                        {
                            // When money is short, the NeedMoney dialog replaces the character and
                            // menu panels, and the NeedMoney Back press restores them.
                            NeedMoneyInstance.SetActive(true);
                            if (Character != null)
                                Character.SetActive(false);
                            if (MenuPanels != null)
                                MenuPanels.SetActive(false);
                        }
                        break;
                    case ButtonName.BuyCloth:
                        bool Result = false;
                        // Checks that the pointer is over the right cloth panel when the handler
                        // runs; otherwise the whole handler returns without buying.
                        Vector3 point = ClothShopRightPanel.GetComponent<ClothRightPanelScript>().CurrentCamera.ScreenToWorldPoint(Input.mousePosition);
                        Collider2D[] Colliders = Physics2D.OverlapPointAll(point);
                        Collider2D Collider = ClothShopRightPanel.collider2D;
                        foreach (Collider2D c in Colliders)
                            if (Collider == c)
                                Result = true;
                        if (!Result)
                            return;
                        ClothProvider ClothProvider = GameObject.FindGameObjectWithTag("ClothProvider").GetComponent<ClothProvider>();
                        int CurrentCategory = ClothProvider.ChoosedCategory;
                        int CurrentClothIndex = ClothProvider.ChoosedIndex;
                        // Price and unlocking go through the provider's current choice, under the
                        // same balance rule as the axe purchase.
                        int ClothPrice = ClothProvider.GetCurrentPrice();
                        int CurrentClothMoney = AntiCheat.GetInt("FullMoney", 0);

                        if (CurrentClothMoney >= ClothPrice)
                        {
                            CurrentClothMoney -= ClothPrice;
                            AntiCheat.SetInt("FullMoney", CurrentClothMoney);
                            GameObject.FindGameObjectWithTag("UpPanel").GetComponent<UpPanelScript>().Refresh();
                            ClothProvider.UnlockCurrent();
                            // Refreshes the shop category and the dressed character so both
                            // reflect the purchase.
                            ClothShopInstance.GetComponent<ClothShopScript>().ChangeCategory();
                            ClothShopInstance.GetComponent<ClothShopScript>().UpdateCharacter();
                            GameObject.FindGameObjectWithTag("SoundsController").GetComponent<SoundsController>().PlaySound((int)SoundKeys.AxeBuy);

                        }
                        else
                        {
                            NeedMoneyInstance.SetActive(true);
                            if (Character != null)
                                Character.SetActive(false);
                            if (MenuPanels != null)
                                MenuPanels.SetActive(false);
                        }
                        break;
                }
                break;
            case DialogType.Menu:
                switch (Name)
                {
                    // Play, AxeShop and ClothShop do nothing while the start screen is up; Play
                    // sets ToGame so the game scene's Start begins a round.
                    case ButtonName.Play:
                        if (StartScreen.active)
                            return;
                        ToGame = true;
                        Loader.LoadLevel(GameScene);
                        break;
                    // The first tap stores SavingSoundState as 1. Without a saved name the name
                    // dialog opens first; otherwise the menu appears.
                    case ButtonName.TapToStart:
                        StartScreen.SetActive(false);
                        PlayerPrefs.SetInt("SavingSoundState", 1);
                        if (string.IsNullOrEmpty(PlayerPrefs.GetString("Name")))
                            SubmitInstance.SetActive(true);
                        else
                        {
                            Character.SetActive(true);
                            MenuPanels.SetActive(true);
                        }
                        break;
                    case ButtonName.Back:
                        // Back first closes an open MobileCore panel, and on Android nothing else
                        // happens if the native panel reports it handled back. Otherwise the menu
                        // is swapped for the start screen.
                        if ((MobileCore != null) && (MobileCore.active))
                        {
                            MobileCore.SetActive(false);
                            if (Application.platform == RuntimePlatform.Android)
                                if ((MobileCoreScript.mMobilecoreAndroid != null) && (MobileCoreScript.mMobilecoreAndroid.OnBackPressed()))
                                    break;
                        }
                        StartScreen.SetActive(true);
                        SubmitInstance.SetActive(false);
                        Character.SetActive(false);
                        MenuPanels.SetActive(false);
                        break;
                    case ButtonName.AxeShop:
                        if (StartScreen.active)
                            return;
                        Loader.LoadLevel(AxeShopScene);
                        break;
                    case ButtonName.ClothShop:
                        if (StartScreen.active)
                            return;
                        Loader.LoadLevel(ClothShopScene);
                        break;
                    // LeaderBoard keeps a pending ToGame from starting a round in the next scene's
                    // Start.
                    case ButtonName.Share:
                        LeaderBoard = true;
                        Loader.LoadLevel(LeaderBoardScene);
                        break;
                    // Same name submission as the leaderboard Share, except the menu is shown
                    // afterwards.
                    case ButtonName.EnterName:
                        if (SubmitInstance.GetComponent<SubmitDialogScript>().Text.GetComponent<TextField>().stringToEdit == string.Empty)
                            break;
                        string PlayerName = SubmitInstance.GetComponent<SubmitDialogScript>().Text.GetComponent<TextField>().stringToEdit;
                        PlayerPrefs.SetString("Name", PlayerName);
                        int ID = PlayerPrefs.GetInt("ID");
                        StartCoroutine(GetComponent<HSController>().PostScores(PlayerName, AntiCheat.GetInt("FullScore", 0), ID));
                        SubmitInstance.SetActive(false);
                        Character.SetActive(true);
                        MenuPanels.SetActive(true);
                        break;
                    case ButtonName.MoneyPlus:
                        NeedMoneyInstance.SetActive(true);
                        if (Character != null)
                            Character.SetActive(false);
                        if (MenuPanels != null)
                            MenuPanels.SetActive(false);
                        break;
                    case ButtonName.Credits:
                        CreditsInstance.SetActive(true);
                        StartScreen.SetActive(false);
                        break;
                }
                break;
            case DialogType.MainGame:
                switch (Name)
                {
                    // Pausing clears Started and hides the main UI; GotoGame(false) reverses both.
                    case ButtonName.Pause:
                        GameController.Started = false;
                        Controller.SetMainUIEnabled(false);
                        PauseInstance.SetActive(true);
                        GameObject.FindGameObjectWithTag("SoundsController").GetComponent<SoundsController>().PlaySound((int)SoundKeys.PauseClip);
                        break;
                }
                break;
            case DialogType.Pause:
                switch (Name)
                {
                    // Play resumes the paused round, while Replay starts a new one behind the
                    // countdown.
                    case ButtonName.Play:
                        GotoGame(false);
                        PauseInstance.SetActive(false);
                        break;
                    case ButtonName.Replay:
                        GotoGame(true);
                        PauseInstance.SetActive(false);
                        break;
                    // Menu flags the return so the main menu scene's Start shows the menu and the
                    // MobileCore panel.
                    case ButtonName.Menu:
                        ToMenu = true;
                        PauseInstance.SetActive(false);
                        NeedMobileCore = true;
                        Loader.LoadLevel(MainMenuScene);
                        break;
                    // Tutorial mode is set before restarting, so the new round runs as the
                    // tutorial.
                    case ButtonName.Tutorial:
                        GameController.InTutorial = true;
                        GotoGame(true);
                        PauseInstance.SetActive(false);
                        break;
                }
                break;
            case DialogType.GameOver:
                switch (Name)
                {
                    case ButtonName.Menu:
                        ToMenu = true;
                        NeedMobileCore = true;
                        Loader.LoadLevel(MainMenuScene);
                        break;
                    case ButtonName.Replay:
                        // In the tutorial, Replay reloads the current scene and sets ToGame so its
                        // Start begins a round. Returning early skips hiding the game-over dialog,
                        // which goes away with the reload.
                        if (GameController.InTutorial)
                        {
                            ToGame = true;
                            Application.LoadLevel(Application.loadedLevel);
                            return;
                        }
                        GotoGame(true);
                        GameOverInstance.SetActive(false);
                        break;
                    // Share on game over hides the dialog and opens the leaderboard scene with
                    // LeaderBoard set.
                    case ButtonName.Share:
                        LeaderBoard = true;
                        GameOverInstance.SetActive(false);
                        Loader.LoadLevel(LeaderBoardScene);
                        break;
                }
                break;
        }
    }

    public void GoToLeaderboard()
    {
        Debug.Log("GOTO LEADERBOARD!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
    }
}
