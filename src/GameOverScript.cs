/*
 * Shows the end-of-round panel: a title for the system language, the star rating with its sounds,
 * and money and score labels that count up from 0. GameController calls SetCounts and SetStars.
 * Update then advances the count every 0.05 s for MaxSteps ticks, and NewStar reveals one more
 * star per call, up to the rating.
 */
using UnityEngine;
using SmartLocalization;

public class GameOverScript : MonoBehaviour
{
    public GameObject[] Stars;
    public GameObject ResultLabel;
    public GameObject EarnLabel;
    public GameObject MoneyLabel;
    public GameObject ScoreLabel;
    public GameObject ShareButton;
    private int CurrentStar;
    private int StarsCount;
    private float Score;
    private float DeltaScore;
    private float Money;
    private float DeltaMoney;
    private int Step;
    private float timer;
    /// <summary>
    /// Number of ticks in the count-up.
    /// </summary>
    private int MaxSteps=20;
    public string[] ResultTexts;
    public GameObject TitleEn;
    public GameObject TitleRu;
     void Start()
    {
        ChangeStrings(LanguageManager.Instance);
    }

public void  ChangeStrings( LanguageManager thislanguagemanager ){

        // With no supported system language a default culture is used, and any language code other
        // than "ru" gets the English title.
        SmartCultureInfo ci = thislanguagemanager.GetSupportedSystemLanguage() ?? new SmartCultureInfo();

       if (ci.languageCode!="ru")
       {
          TitleEn.SetActive(true);
          TitleRu.SetActive(false);
       }
       else
       {
          TitleRu.SetActive(true);
          TitleEn.SetActive(false); 
       }        
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        // Counting runs in 0.05 s steps, MaxSteps of them.
        if (timer >= 0.05f)
        {
            timer = 0;
            if (Step < MaxSteps)
            {
                Step++;
                Money += DeltaMoney;
                Score += DeltaScore;
                if (MoneyLabel!=null)
                {
                    MoneyLabel.GetComponent<TextMesh>().text ="q "+Mathf.RoundToInt(Money).ToString();
                }
                if (ScoreLabel!=null)
                {
                    ScoreLabel.GetComponent<TextMesh>().text = "q " + Mathf.RoundToInt(Score).ToString();
                    // The share button is moved each tick to follow the score label's growing
                    // width.
                    Vector3 v = ShareButton.transform.position;
                    v.x = ScoreLabel.GetComponent<TextMesh>().renderer.bounds.extents.x+ShareButton.renderer.bounds.extents.x*1.5f;
                    ShareButton.transform.position = v;
                }
                
            }
        }
    }

    /// <summary>
    /// Count is the number of stars and picks the result text. It is then lowered by one to the
    /// index of the highest star, capped at the last element. Two stars give 1, so Stars[0] shows
    /// now and NewStar can reveal Stars[1]. Zero stars give −1, which plays the miss sounds; two or
    /// more also play the great-end sound.
    /// </summary>
    public void SetStars(int Count)
    {
        CurrentStar = 0;
        ResultLabel.GetComponent<TextMesh>().text = LanguageManager.Instance.GetTextValue(ResultTexts[Count]);
        foreach(GameObject go in Stars)
        {
            go.SetActive(false);
        }
        Count--;
        if (Count >= Stars.Length)
        {
            Count = (Stars.Length - 1);
        }
        StarsCount = Count;
        if (Count>=1)
        {
            GameObject.FindGameObjectWithTag("SoundsController").GetComponent<SoundsController>().PlaySound(SoundsController.IN_GAME_SOUNDS.GREAT_END.GetRandom());
        }
        if (Count>=0)
        {
            Stars[0].SetActive(true);
            GameObject.FindGameObjectWithTag("SoundsController").GetComponent<SoundsController>().PlaySound((int)SoundsController.IN_GAME_SOUNDS.NIOCE);
        }
        else
        {
            GameObject.FindGameObjectWithTag("SoundsController").GetComponent<SoundsController>().PlaySound((int)SoundsController.IN_GAME_SOUNDS.MISSED);
            GameObject.FindGameObjectWithTag("SoundsController").GetComponent<SoundsController>().PlaySound((int)SoundsController.IN_GAME_SOUNDS.UWUW);
        }
        GameObject.FindGameObjectWithTag("SoundsController").GetComponent<SoundsController>().StopBackground();
    }

    /// <summary>
    /// The first reveal plays STAR_1 and later ones STAR_2. Calls past StarsCount do nothing.
    /// </summary>
    public void NewStar()
    {
        if(CurrentStar < StarsCount)
        {
            if (CurrentStar == 0)
            {
                GameObject.FindGameObjectWithTag("SoundsController").GetComponent<SoundsController>().PlaySound((int)SoundsController.IN_GAME_SOUNDS.STAR_1);
            }
            else
            {
                GameObject.FindGameObjectWithTag("SoundsController").GetComponent<SoundsController>().PlaySound((int)SoundsController.IN_GAME_SOUNDS.STAR_2);
            }
            CurrentStar++;
            Stars[CurrentStar].SetActive(true);
        }
    }

    public void SetCounts(int Money, int Score)
    {
        this.Score = 0;
        // Totals count up from 0 in MaxSteps steps. Example: a score of 400 adds 20 per step.
        this.DeltaScore = (float)Score / MaxSteps;
        this.Money = 0;
        this.DeltaMoney = (float)Money /MaxSteps;
        Step = 0;
        // The share button starts just to the right of the score label's current extent.
        Vector3 v = ShareButton.transform.position;
        v.x = ScoreLabel.GetComponent<TextMesh>().renderer.bounds.extents.x+ShareButton.renderer.bounds.extents.x * 1.5f;
        ShareButton.transform.position = v;
        // The money sound plays only for a positive score.
        if (Score > 0)
        {
            GameObject.FindGameObjectWithTag("SoundsController").GetComponent<SoundsController>().PlaySound((int)SoundsController.IN_GAME_SOUNDS.MONEY);
        }
        
    }
}
