/*
 * Shows a paged leaderboard inside a swipe dialog. Awake sizes the name and score arrays, picks
 * Russian or English, and then either shows the submit form or starts loading through
 * PrepareContent. Update polls HSController. On Ready it parses tab-separated lines into the
 * arrays and requests the player's own row. On ResultReady it fills the player's slot. On every
 * frame outside a page change, it copies the current page's entries into the BlockPositions rows.
 */
using UnityEngine;
using SmartLocalization;

public class LeaderBoardScript : CommonSwipeDialogScript
{
    /// <summary>
    /// This is the total row count, which Awake rounds up to a whole number of pages.
    /// </summary>
    private int NumberOfAccounts = 0;

    public GameObject [] BlockPositions;

    public GameObject Slot1Name;
    public GameObject Slot1Score;




    string [] Names;
    string[] Scores;
	private HSController ScoreController;

    public GameObject SubmitInstance;
    public GameObject TitleEn;
    public GameObject TitleRu;
    public GameObject YouScoreLabel;
    public string YouScoreKey;
    public GameObject Shadow;

    public GameObject NoConnection;
    public string NoConnectionKey;

	void Start () 
    {
        Init();
	}

    void Awake()
    {
        Shadow.SetActive(true);
        Line = TouchArea;
        LastPosition = new Vector3(0, 0, 0);
        BeginTapPosition = LastPosition;

        if (StuffInstance != null)
        {
            StuffInstance.OnObject = false;
            StuffInstance.TapEnd = false;
        }

        NumberOfAccounts = 50;

        // For example, with 50 accounts and 4 blocks, ceil(50/4) = 13, giving 52 rows and 13
        // pages. With 5 blocks it stays at 50 rows and 10 pages.
        NumberOfAccounts = (int)Mathf.Ceil((float)NumberOfAccounts / BlockPositions.Length) * BlockPositions.Length;

        NumberOfPages = NumberOfAccounts / BlockPositions.Length;

        Names = new string[NumberOfAccounts];
        Scores = new string[NumberOfAccounts];
        // The ButtonsHandler-tagged object must carry an HSController, because Update reads every
        // fetch result from it.
        ScoreController = GameObject.FindGameObjectWithTag("ButtonsHandler").GetComponent<HSController>();
       
        LanguageManager thisLanguageManager = LanguageManager.Instance;
        thisLanguageManager.OnChangeLanguage += OnChangeLanguage;

        SmartCultureInfo systemLanguage = thisLanguageManager.GetSupportedSystemLanguage() ?? new SmartCultureInfo();

        if (systemLanguage.languageCode != "ru")
        {
            systemLanguage.languageCode = "en";

        }

        thisLanguageManager.ChangeLanguage(systemLanguage.languageCode);

        MovingComplete = true;


        // The submit form appears when no name is stored or the last posted score is below
        // FullScore. This component is then disabled, so Update does not poll.
        if (string.IsNullOrEmpty(PlayerPrefs.GetString("Name")) || AntiCheat.GetInt("LastPostedScore", 0) < AntiCheat.GetInt("FullScore", 0))
        {
            SubmitInstance.SetActive(true);
            this.enabled = false;
        }
        else
        {
            this.enabled = true;
            PrepareContent();

            PageIndicator.GetComponent<PageIndicatorScript>().Activate(true);
        }
           
    }

    public virtual void ChangeStrings(LanguageManager thislanguagemanager)
    {
        SmartCultureInfo systemLanguage = thislanguagemanager.GetSupportedSystemLanguage() ?? new SmartCultureInfo();

        // Only Russian gets the Russian title; every other language shows the English one.
        if (systemLanguage.languageCode != "ru")
        {
            TitleEn.SetActive(true);
            TitleRu.SetActive(false);
        }
        else
        {
            TitleRu.SetActive(true);
            TitleEn.SetActive(false);
        }
        YouScoreLabel.GetComponent<TextMesh>().text = thislanguagemanager.GetTextValue(YouScoreKey);
        NoConnection.GetComponent<TextMesh>().text = thislanguagemanager.GetTextValue(NoConnectionKey);
    }


    //===================================================================================
    //   REMOVE CHANGE LANGUAGE EVENT
    //===================================================================================
    void OnDestroy()
    {
        if (LanguageManager.HasInstance)
        {
            LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
        }
    }

    public override void PrepareContent()
    {
        // Rows from the fourth on get a rank prefix such as "4. " and the first three get only
        // spaces. Parsed names are appended to these prefixes later with +=.
        for (int i = 3; i < NumberOfAccounts; i++)
        {
            Names[i] = (i + 1).ToString() + ". ";
        }

        for (int i = 0; i < 3; i++)
        {
            Names[i] = "\u00A0\u00A0";
        }

        for (int i = 3; i < NumberOfAccounts; i++)
        {
            Scores[i] = string.Empty;
        }
        Slot1Score.GetComponent<TextMesh>().text = "0";

        // The no-connection label stays visible until Update sees Ready.
        NoConnection.SetActive(true);

        StartCoroutine(ScoreController.GetScores());
    }


    //===================================================================================
    //   CHANGING LANGUAGE
    //===================================================================================
    void OnChangeLanguage(LanguageManager thislanguagemanager)
    {
        ChangeStrings(thislanguagemanager);
    }


    void Update()
    {
        base.Update();

        // Rows are not refreshed during a page change. Block i shows entry i + CurrentPage *
        // BlockPositions.Length, so with 4 blocks on page 2, block 1 shows entry 9.
        if (!ChangePage)
        {
            for (int i = 0; i < BlockPositions.Length; i++)
            {
                BlockPositions[i].GetComponent<NameLine>().Name.GetComponent<TextMesh>().text = Names[i + CurrentPage * BlockPositions.Length];
                BlockPositions[i].GetComponent<NameLine>().Score.GetComponent<TextMesh>().text = Scores[i + CurrentPage * BlockPositions.Length];
            }
            // Cup sprites are hidden on every page but the first and shown again on page 0.
            if (CurrentPage != 0)
            {
                foreach (GameObject item in BlockPositions)
                {
                    if (item.GetComponent<NameLine>().Cup != null)
                    {
                        item.GetComponent<NameLine>().Cup.GetComponent<SpriteRenderer>().enabled = false;
                    }
                }
            }

            if (CurrentPage == 0)
            {
                foreach (GameObject item in BlockPositions)
                {
                    if (item.GetComponent<NameLine>().Cup != null)
                    {
                        item.GetComponent<NameLine>().Cup.GetComponent<SpriteRenderer>().enabled = true;
                    }
                }
            }
        }


        //scoreController.ready - якщо інформація з айдішками завантажена
        if (ScoreController.Ready)
        {
            NoConnection.SetActive(false);
            Shadow.SetActive(false);
            Debug.Log("Ready");
            ScoreController.Ready = false;
            // Prefixes are rebuilt before parsing, so a later Ready does not append names onto
            // earlier ones.
            for (int i = 3; i < NumberOfAccounts; i++)
            {
                Names[i] = (i + 1).ToString() + ". ";
            }

            for (int i = 0; i < 3; i++)
            {
                Names[i] = "    ";
            }

            for (int i = 3; i < NumberOfAccounts; i++)
            {
                Scores[i] = string.Empty;
            }

            int лол = ScoreController.Parts.Length;
            int index = 0;

            // i advances only for lines with at least two tab fields, while index advances on
            // every pass and stops past NumberOfAccounts * 2. This cap ends the loop when Parts
            // has fewer valid lines. For example, "a\t10", "", "b\t7" fills rows 0 and 1 and skips
            // the blank line.
            for (int i = 0; i < NumberOfAccounts; )
            {
                if (index > NumberOfAccounts * 2)
                    break;

                if (index < лол)
                {
                    string[] NameScore = ScoreController.Parts[index].Split('\t');
                    if (NameScore.Length > 1)
                    {
                        Debug.Log(NameScore[0] + " " + NameScore[1]);

                        Names[i] += NameScore[0];
                        Scores[i] = NameScore[1];

                        i++;
                    }
                }
                index++;
            }
            int ID = PlayerPrefs.GetInt("ID");
            // The player's own row is requested only after the list is filled, using the ID that
            // PostScores stored.
            StartCoroutine(ScoreController.GetCurrentScores(ID));
           
        }


        if(ScoreController.ResultReady)
        {
            Debug.Log("ResultReady");
            ScoreController.ResultReady = false;

            // An ID of 0 skips the slot. The first response line splits into rank and score, so
            // "12\t340" shows rank 12 and score 340.
            if (PlayerPrefs.GetInt("ID") != 0)
            {
                string[] parts = ScoreController.Parts[0].Split('\t');
                Slot1Name.GetComponent<TextMesh>().text = parts[0] + ". " + PlayerPrefs.GetString("Name");
                Slot1Score.GetComponent<TextMesh>().text = parts[1];
               
            }
        }
    }

    public void Complete()
    {
        // Complete puts FiledsBlock at a fixed position and shows it, and Hide hides it again
        // after the base hide.
        FiledsBlock.transform.position = new Vector3(0, 2.660562f, -5);
        FiledsBlock.SetActive(true);
    }

    public override void Hide()
    {
        base.Hide();
        FiledsBlock.SetActive(false);
    }
}
