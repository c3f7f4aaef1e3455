/*
 * Runs a round of the wood-chopping game. PrepareForNewGame builds the chosen axe and resets the
 * clock and light. StartGame resets the session totals and either starts the timed game or enters
 * the tutorial, and Update counts the clock down and ends the round with a star rating.
 * SetIdleWood spawns each new log and hands its parts to the axe's Destroing component, which
 * reports hits back through the static session totals, BonusCounter and IncreaseState. Gold mode
 * starts when BonusCounter reaches StartGoldWoodIndex, lowers power and light size with every new
 * log, and ends when the streak drops below that value.
 */
using System;
using UnityEngine;

public class GameController : MonoBehaviour
{
    public GameObject Axe;
    private GameObject FullAxe;
    public GameObject Light;
    public GameObject WoodPrototype;
    public GameObject IdleWood;
    public GameObject DestroyedWood;
    public GameObject TimeLabel;
    public GameObject Power;
    public GameObject PowerParameters;
    public GameObject PauseButton;
    public GameObject Particles;
    public GameObject GameOverInstance;
    public GameObject Stick;

    public GameObject Bonus;
    private GameObject BonusInstance;

    /// <summary>
    /// Points for a hit inside the light; Destroing scales this down with distance.
    /// </summary>
    public int MaxScoreForHit;
    public static int CurrentSessionMoney;
    public static int CurrentSessionScore;
    public static int FullMoney;
    public static int FullScore;
    /// <summary>
    /// Score thresholds for one, two and three stars, each compared with strict greater-than at
    /// game over.
    /// </summary>
    public int[] ScoresForStars;

    /// <summary>
    /// Multipliers indexed by the wood provider's gold index minus one.
    /// </summary>
    public int[] GoldModeRatio;
    public float MoneyKoefficient;

    /// <summary>
    /// Seconds added for each strong hit.
    /// </summary>
    public float TimeIncreaseValue;
    /// <summary>
    /// Minimum hit score that counts as strong.
    /// </summary>
    public int TimeIcnreaseScore;
    private float StartAlertTime;

    /// <summary>
    /// Seconds left in the round. The field is static so Destroing can extend it.
    /// </summary>
    public static float GameTimer=0;
    public static bool Started;
    public static bool FromPause;

    public static bool InTutorial;
    public GameObject TutorialText;
    private bool SoundStarted;

    public static int BonusCounter;

    /// <summary>
    /// BonusCounter value at which gold mode begins.
    /// </summary>
    public int StartGoldWoodIndex;
    /// <summary>
    /// The First factors apply once on entering gold mode. The Last factors apply again for every
    /// new log while gold mode lasts, floored at the Min values.
    /// </summary>
    public float FirstGoldWoodDecreasePower;
    public float FirstGoldWoodDecreaseAccuracy;
    public float LastGoldWoodDecreasePower;
    public float LastGoldWoodDecreaseAccuracy;
    public int MinGoldWoodPower;
    public float MinGoldWoodAccuracy;
    public static bool GoldMode;
    /// <summary>
    /// Power and light size in effect for the current log.
    /// </summary>
    public static int CurrentPower;
    public static float CurrenAccuracy;

    /// <summary>
    /// Range for the random x position of the light.
    /// </summary>
    public float MinLightPosition=-0.5f;
    public float MaxLightPosition=0.8f;

    [Serializable]
    public enum TutorialState
    {
        ShowWood,
        ShowAxe,
        ShowHitMessage,
        EnablePower,
        ShowHitMessage2
    }
    public static TutorialState CurrentTutorialState;

    /// <summary>
    /// Always removes the previous bonus label; a null or empty text leaves none.
    /// </summary>
    public void SetBonus(string text)
    {
        DestroyObject(BonusInstance);
        if (string.IsNullOrEmpty(text))
        {
            return;
        }
        BonusInstance = (GameObject)Instantiate(Bonus);
        BonusInstance.GetComponent<TextMesh>().text = text;
    }
    void Awake()
    {
        // A missing TutorialComplete key reads as 0, so a first run starts in the tutorial.
        if (PlayerPrefs.GetInt("TutorialComplete", 0) == 0)
        {
            InTutorial = true;
        }
        else
        {
            InTutorial = false;
        }
    }
    /// <summary>
    /// Replaces any existing axe with a fresh copy of the selected one at (100, 100, 100) and takes
    /// its Model as Axe. Every later use of Axe depends on this.
    /// </summary>
    public void PrepareForNewGame()
    {
        if (FullAxe!=null)
        {
            Destroy(FullAxe);
        }
        if (Axe != null)
        {
            Destroy(Axe);
        }
        FullAxe = (GameObject)Instantiate(GameObject.FindGameObjectWithTag("AxeProvider").GetComponent<AxeProvider>().Axes[AxeProvider.CurrentAxe], new Vector3(100, 100, 100), transform.rotation);
        Axe = FullAxe.GetComponent<MainAxeScript>().Model;
        PowerParameters.GetComponent<PowerScript>().Refresh();
        Stick.SetActive(false);
        Axe.GetComponent<Animator>().StopPlayback();
        Axe.GetComponent<Animator>().Play("Idle");
        StartAlertTime = TimeLabel.GetComponent<TimerSettings>().StartAlertTime;
        // Resets the clock to the timer's default and builds a display log whose part objects are
        // destroyed. The log that can be hit comes from StartGame or SetIdleWood.
        GameTimer = TimeLabel.GetComponent<TimerSettings>().DefaultTime;
        DestroyObject(IdleWood);
        SetMainUIEnabled(false);
        IdleWood = (GameObject)Instantiate(WoodPrototype);
        foreach(GameObject go in IdleWood.GetComponent<WoodScript>().WoodParts)
        {
            Destroy(go);
        }
        // The tutorial puts the light at a fixed x, half of MaxLightPosition. A normal game places
        // it at random within the range, both ends included.
        if (InTutorial)
        {
            SetLightParameters(Axe.GetComponent<AxeScript>().Accuracy, MaxLightPosition / 2f);
            
        }
        else
        {
            SetLightParameters(Axe.GetComponent<AxeScript>().Accuracy, UnityEngine.Random.Range(MinLightPosition, MaxLightPosition));
        }
        TimeLabel.renderer.material.color = Color.white;
        TimeLabel.transform.localScale=new Vector3(0.1f,0.1f,1f);
        SoundStarted = false;
        AxeScript.Timer = 0;
        BonusCounter = 0;
        DestroyObject(BonusInstance);
    }
    // Update is called once per frame
    void Update()
    {
        // This runs even before Started. Entering gold mode cuts power and light size once by the
        // First factors; leaving it restores the axe's own values.
        if (BonusCounter >= StartGoldWoodIndex)
        {
            if (!GoldMode)
            {
                GoldMode = true;
                CurrentPower = (int)(AxeScript.sPower*FirstGoldWoodDecreasePower);
                CurrenAccuracy = Axe.GetComponent<AxeScript>().Accuracy * FirstGoldWoodDecreaseAccuracy;
                PowerParameters.GetComponent<PowerScript>().Refresh();
            }
        }
        else
        {
            if (GoldMode)
            {
                CurrentPower = AxeScript.sPower;
                CurrenAccuracy = Axe.GetComponent<AxeScript>().Accuracy;
                PowerParameters.GetComponent<PowerScript>().Refresh();
                GoldMode = false;
            }
        }
        // Nothing below runs until StartGame sets Started, so the clock never runs during the
        // tutorial.
        if (!Started)
            return;
        if(FromPause)
        {
            FromPause = false;
            Button.ButtonPressed = false;
        }
        GameTimer-=Time.deltaTime;
        // Example: 75.4 seconds left shows as 1:15.
        TimeSpan t = TimeSpan.FromSeconds(GameTimer);
        TimeLabel.GetComponent<TextMesh>().text = t.Minutes.ToString() + ":" + t.Seconds.ToString("00");
        // Inside the alert window the label turns red and animates. The stopwatch sound plays
        // once, on the first frame where the seconds part is below 1.
        if (GameTimer <= StartAlertTime)
        {
            TimeLabel.renderer.material.color = Color.red;
            TimeLabel.GetComponent<Animator>().Play("TimerAnimation");
            if (t.Seconds < 1 && !SoundStarted)
            {
                SoundStarted = true;
                GameObject.FindGameObjectWithTag("SoundsController").GetComponent<SoundsController>().PlaySound((int)SoundsController.IN_GAME_SOUNDS.STOPWATCH);
            }
        }
        // At game over the panel shows the session totals, which are then added to the lifetime
        // totals and saved. Example: with ScoresForStars {100, 300, 500}, a score of 500 earns two
        // stars, since 500 is not above 500.
        if (GameTimer <= 0)
        {
            DestroyObject(BonusInstance);
            Started = false;
            GameOverInstance.SetActive(true);            
            GameOverInstance.GetComponent<GameOverScript>().SetCounts(CurrentSessionMoney, CurrentSessionScore);
            FullMoney += CurrentSessionMoney;
            FullScore += CurrentSessionScore;
            SetMainUIEnabled(false);
            SaveData();

            if (CurrentSessionScore > ScoresForStars[2])
            {
                GameOverInstance.GetComponent<GameOverScript>().SetStars(3);
            }
            else
            {
                if (CurrentSessionScore > ScoresForStars[1])
                {
                    GameOverInstance.GetComponent<GameOverScript>().SetStars(2);
                }
                else
                {
                    if (CurrentSessionScore > ScoresForStars[0])
                    {
                        GameOverInstance.GetComponent<GameOverScript>().SetStars(1);
                    }
                    else
                    {
                        GameOverInstance.GetComponent<GameOverScript>().SetStars(0);
                    }
                }
            }
            
        }
    }

    public void SetMainUIEnabled(bool enabled)
    {
        TimeLabel.SetActive(enabled);
        if (Axe!=null)
        {
            Axe.SetActive(enabled);
        }
        
        Power.SetActive(enabled);
        Light.SetActive(enabled);
        Particles.SetActive(enabled);
        PauseButton.SetActive(enabled);
    }

    /// <summary>
    /// With FirstWood true, an existing log is kept. Otherwise a new log replaces the old one. In
    /// gold mode, power and light size shrink by the Last factors each time: power 100 with factor
    /// 0.9 becomes 90, then 81, but never drops below MinGoldWoodPower.
    /// </summary>
    public void SetIdleWood(bool FirstWood)
    {
        if (IdleWood != null)
        {
            if (FirstWood)
            {
                return;
            }
        }
        Stick.SetActive(false);
        DestroyObject(IdleWood);
        IdleWood = (GameObject)Instantiate(WoodPrototype);
        IdleWood.GetComponent<WoodScript>().SetApear();
        if (GoldMode)
        {
            CurrentPower = (int)(CurrentPower * LastGoldWoodDecreasePower);
            if (CurrentPower < MinGoldWoodPower)
            {
                CurrentPower = MinGoldWoodPower;
            }
            PowerParameters.GetComponent<PowerScript>().Refresh();
            CurrenAccuracy *= LastGoldWoodDecreaseAccuracy;
            if (CurrenAccuracy < MinGoldWoodAccuracy)
            {
                CurrenAccuracy = MinGoldWoodAccuracy;
            }
        }
        // Parts must be assigned before PrepareParts, which reads the first part's material.
        Axe.GetComponent<Destroing>().Parts = IdleWood.GetComponent<WoodScript>().WoodParts;
        Axe.GetComponent<Destroing>().PrepareParts();
        // The light size is the current accuracy; only the position is random.
        SetLightParameters(CurrenAccuracy, UnityEngine.Random.Range(MinLightPosition, MaxLightPosition));
    }

    /// <summary>
    /// Tutorial state machine, called by Destroing. ShowWood moves to ShowAxe. ShowAxe locks the
    /// axe, clears the text, shows the power meter and moves to EnablePower. EnablePower moves to
    /// ShowHitMessage2. ShowHitMessage2 ends the tutorial with three stars, saves the totals,
    /// records TutorialComplete and stays in that state.
    /// </summary>
    public void IncreaseState()
    {
        switch (CurrentTutorialState)
        {
            case TutorialState.ShowWood:
                CurrentTutorialState = TutorialState.ShowAxe;
                TutorialText.GetComponent<TextMesh>().text = SmartLocalization.LanguageManager.Instance.GetTextValue("Tutorial2");
                break;
            case TutorialState.ShowAxe:
                CurrentTutorialState = TutorialState.EnablePower;
                AxeScript.Lock = true;
                TutorialText.GetComponent<TextMesh>().text = string.Empty;
                SmartLocalization.LanguageManager.Instance.GetTextValue("Tutorial3");
                Power.SetActive(true);
                break;
            case TutorialState.ShowHitMessage:
                CurrentTutorialState = TutorialState.EnablePower;
                AxeScript.Lock = false;
                TutorialText.GetComponent<TextMesh>().text = SmartLocalization.LanguageManager.Instance.GetTextValue("Tutorial4");
                break;
            case TutorialState.EnablePower:
                CurrentTutorialState = TutorialState.ShowHitMessage2;
                TutorialText.GetComponent<TextMesh>().text = SmartLocalization.LanguageManager.Instance.GetTextValue("Tutorial3");
                AxeScript.Lock = true;
                break;
            case TutorialState.ShowHitMessage2:                
                Started = false;
                GameOverInstance.SetActive(true);
                GameOverInstance.GetComponent<GameOverScript>().SetCounts(CurrentSessionMoney, CurrentSessionScore);
                FullMoney += CurrentSessionMoney;
                FullScore += CurrentSessionScore;
                SetMainUIEnabled(false);
                SaveData();
                GameOverInstance.GetComponent<GameOverScript>().SetStars(3);
                PlayerPrefs.SetInt("TutorialComplete",1);
                AxeScript.Lock = false;
                TutorialText.SetActive(false);
                break;
        }
        Debug.Log(CurrentTutorialState.ToString());
    }

    /// <summary>
    /// Session totals restart at 0 and lifetime totals are reloaded. Power and accuracy come from
    /// the axe built by PrepareForNewGame.
    /// </summary>
    public void StartGame()
    {
        GameObject.FindGameObjectWithTag("SoundsController").GetComponent<SoundsController>().PlayBackground(0);
        CurrentSessionMoney = 0;
        CurrentSessionScore = 0;
        FullMoney = AntiCheat.GetInt("FullMoney", 0);
        FullScore = AntiCheat.GetInt("FullScore", 0);
        CurrentPower = AxeScript.sPower;
        CurrenAccuracy = Axe.GetComponent<AxeScript>().Accuracy;
        PowerParameters.GetComponent<PowerScript>().Refresh();
        Button.ButtonPressed = false;
        // The tutorial deals the first log without starting the clock or enabling the main UI. It
        // stores the axe's parent in StickScript.AxeParent and hides it.
        if(InTutorial)
        {
            PowerParameters.GetComponent<PowerScript>().Refresh();
            Power.SetActive(false);
            DestroyObject(IdleWood);
            IdleWood = (GameObject)Instantiate(WoodPrototype);
            IdleWood.GetComponent<WoodScript>().SetApear();
            Axe.GetComponent<Destroing>().Parts = IdleWood.GetComponent<WoodScript>().WoodParts;
            Axe.GetComponent<Destroing>().PrepareParts();
            Button.ButtonPressed = false;
            StickScript.AxeParent = null;
            if (Axe!=null)
            {
                Axe.SetActive(true);
                StickScript.AxeParent=Axe.transform.parent.gameObject;
                StickScript.AxeParent.SetActive(false);
               
            }
            CurrentTutorialState = TutorialState.ShowWood;
            TutorialText.GetComponent<TextMesh>().text = SmartLocalization.LanguageManager.Instance.GetTextValue("Tutorial1");
            TutorialText.SetActive(true);
            return;
        }
        // A normal game shows the UI, starts the clock and deals the first log.
        TutorialText.SetActive(false);
        SetMainUIEnabled(true);
        Started = true;
        DestroyObject(IdleWood);
        IdleWood = (GameObject)Instantiate(WoodPrototype);
        IdleWood.GetComponent<WoodScript>().SetApear();
        Axe.GetComponent<Destroing>().Parts = IdleWood.GetComponent<WoodScript>().WoodParts;
        Axe.GetComponent<Destroing>().PrepareParts();
    }
    /// <summary>
    /// Size goes straight to the projector, and Destroing takes 0.12 of it as the light's width.
    /// Only the light's x changes, and the particles' y scale is reset to 3.
    /// </summary>
    public void SetLightParameters(float Size, float Position)
    {
        Light.GetComponent<Projector>().orthographicSize = Size;
        Vector3 v = Light.transform.position;
        v.x = Position;
        Light.transform.position = v;
        v=Particles.transform.localScale;
        v.y = 3;
        Particles.transform.localScale = v;
    }

    /// <summary>
    /// Writes the lifetime totals through AntiCheat; StartGame reads them back.
    /// </summary>
    public static void SaveData()
    {
        AntiCheat.SetInt("FullMoney", FullMoney);
        AntiCheat.SetInt("FullScore", FullScore);
    }
}
