/*
 * Splits the wood log the axe strikes into two physics halves and scores the strike.
 * GameController assigns Parts and then calls PrepareParts, which rebuilds two hidden result
 * objects. On a collision with one of the parts, OnCollisionEnter merges the parts before the
 * struck one into the first half and the rest into the second, throws both apart, and adds points
 * and money to GameController's static session totals. The score falls off with the axe's x
 * distance from the light spot, and consecutive strong hits build a bonus multiplier and extra
 * time. In the tutorial, Update advances the tutorial once the axe sits over the light, and a
 * split scores a fixed 100.
 */
using UnityEngine;

public class Destroing : MonoBehaviour
{
    /// <summary>
    /// Pieces of the current log, in order. The struck piece's index decides where the log splits,
    /// and PrepareParts takes the material from the first element, so the array must not be empty.
    /// </summary>
    public GameObject[] Parts;
    public GameObject ScoreMessage;
    /// <summary>
    /// The two halves built by PrepareParts and filled with merged meshes when the log splits.
    /// </summary>
    private GameObject Result1;
    private GameObject Result2;
    /// <summary>
    /// Destroying records that a collision has touched one of Parts.
    /// </summary>
    private bool HitScored;
    private bool Destroying;
    private int ScoreForHit;

    /// <summary>
    /// Working values of the scoring, all measured along x and overwritten on each use.
    /// </summary>
    private float AxePosition;
    private float LightPosition;
    private float LightSize;
    private float MinusLength;
    private float PlusLength;

   
    void Start()
    {
        
    }
   

    /// <summary>
    /// Replaces the previous log's halves with two fresh, inactive objects that share the first
    /// part's material and carry a Rigidbody, then clears both flags. Call it after every new Parts
    /// assignment and before the next collision.
    /// </summary>
    public void PrepareParts()
    {
        Destroy(Result1);
        Destroy(Result2);
        Result1 = new GameObject();
        Result1.AddComponent<MeshFilter>();
        Result1.AddComponent<MeshRenderer>();
        Result1.GetComponent<MeshRenderer>().material = Parts[0].transform.GetComponent<MeshRenderer>().material;
        Result1.AddComponent<Rigidbody>();
        Result1.SetActive(false);
        Result1.transform.parent = Result1.transform;
        Result2 = new GameObject();
        Result2.AddComponent<MeshFilter>();
        Result2.AddComponent<MeshRenderer>();
        Result2.GetComponent<MeshRenderer>().material = Parts[0].transform.GetComponent<MeshRenderer>().material;
        Result2.AddComponent<Rigidbody>();
        Result2.SetActive(false);
        Result2.transform.parent = Result2.transform;
        HitScored = false;
        Destroying = false;
    }
   
    /// <summary>
    /// Tutorial only: each frame this checks whether the axe is horizontally inside the light
    /// during ShowAxe.
    /// </summary>
    void Update()
    {
        if (GameController.InTutorial)
        {
            // The +10 added to both positions leaves their difference, the only thing compared,
            // unchanged.
            AxePosition =  gameObject.GetComponent<AxeScript>().ParentForMoving.transform.position.x+10;
            LightPosition = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().Light.transform.position.x+10;
            // The light's width along x is taken as 0.12 of the projector's orthographic size, and
            // the axe counts as inside when it is within half of that width.
            LightSize = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().Light.GetComponent<Projector>().orthographicSize * 0.12f;
            if ((Mathf.Abs((AxePosition - LightPosition)) < (LightSize/2))&& (GameController.CurrentTutorialState==GameController.TutorialState.ShowAxe))
            {
                if (GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().Light.active == true)
                {
                    GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().IncreaseState();
                }
            }
        }
        
    }

    void OnCollisionEnter(Collision col)
    {
        Debug.Log("Collision");
        // HitScored latches after the first scored hit, so later collisions with the same log add
        // nothing until PrepareParts clears it.
        if (HitScored)
            return;
        // A failed swing only plays an axe sound. Nothing splits or scores, and HitScored stays
        // false.
        if (AxeScript.Fail)
        {
            GameObject.FindGameObjectWithTag("SoundsController").GetComponent<SoundsController>().PlaySound(SoundsController.IN_GAME_SOUNDS.AXE.GetRandom());
            return;
        }
        GameObject.FindGameObjectWithTag("SoundsController").GetComponent<SoundsController>().PlaySound((int)SoundsController.IN_GAME_SOUNDS.IMPACT);
        // Until a part has been struck, every collision makes all non-null parts kinematic and
        // marks the split if the other collider is one of them.
        if (!Destroying)
        {
            foreach (GameObject go in Parts)
            {
                if (go != null)
                {
                    go.GetComponent<Rigidbody>().isKinematic = true;
                }
                if (go == col.gameObject)
                {
                    Destroying = true;
                }
            }
        }
        if (!Destroying)
            return;
        GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().Light.SetActive(false);
        // CountOfParts ends as the index of the struck part, or 0 if none matches. Example: with
        // five parts and part 2 struck, the first half merges parts 0 and 1, and the second merges
        // parts 2, 3 and 4. Striking part 0 leaves the first half with an empty mesh.
        int CountOfParts = 0;
        for (int i = 0; i < Parts.Length; i++)
        {
            if (Parts[i] == col.gameObject)
                CountOfParts=i;
        }
        CombineInstance[] Combine1 = new CombineInstance[CountOfParts];
        CombineInstance[] Combine2 = new CombineInstance[Parts.Length-CountOfParts];

        for (var i = 0; i < Combine1.Length; i++)
        {
            // Vertices are baked into world space through localToWorldMatrix. A new GameObject
            // starts at the origin with no rotation or scale, so the merged mesh appears where the
            // parts were. The original part objects are then hidden.
            Combine1[i].mesh = Parts[i].GetComponent<MeshFilter>().sharedMesh;
            Combine1[i].transform = Parts[i].GetComponent<MeshFilter>().transform.localToWorldMatrix;
            Parts[i].GetComponent<MeshFilter>().gameObject.active = false;
        }
        for (var i = CountOfParts; i < Parts.Length; i++)
        {
            Combine2[i-CountOfParts].mesh = Parts[i].GetComponent<MeshFilter>().sharedMesh;
            Combine2[i-CountOfParts].transform = Parts[i].GetComponent<MeshFilter>().transform.localToWorldMatrix;
            Parts[i].GetComponent<MeshFilter>().gameObject.active = false;
        }
        
            // Each half gets a fresh Mesh before combining, is enabled, and is pushed: the first
            // toward +x and up, the second toward -x and up. Each also gets an off-centre push
            // that sets it spinning.
            Result1.transform.GetComponent<MeshFilter>().mesh = new Mesh();
            Result1.transform.GetComponent<MeshFilter>().mesh.CombineMeshes(Combine1);
            Result1.SetActive(true);
            Result1.GetComponent<Rigidbody>().AddForce(new Vector3(300, 500, 0));
            Result1.GetComponent<Rigidbody>().AddForceAtPosition(new Vector3(100, 0, 0), new Vector3(1, 1, 1));
        
            Result2.transform.GetComponent<MeshFilter>().mesh = new Mesh();
            Result2.transform.GetComponent<MeshFilter>().mesh.CombineMeshes(Combine2);
            Result2.SetActive(true);
            Result2.GetComponent<Rigidbody>().AddForce(new Vector3(-300, 500, 0));
            Result2.GetComponent<Rigidbody>().AddForceAtPosition(new Vector3(100, 0, 0), new Vector3(1, -1, 1));
       
        // In the tutorial a split always scores 100, skips the distance scoring and the bonus
        // streak, and advances the tutorial state.
        if (GameController.InTutorial)
        {
            ScoreForHit = 100;
            GameObject.FindGameObjectWithTag("SoundsController").GetComponent<SoundsController>().PlaySound(SoundsController.IN_GAME_SOUNDS.LUCKY_SHOT.GetRandom());
            GameObject tutorialScore = (GameObject)Instantiate(ScoreMessage);
            tutorialScore.GetComponent<TextMesh>().text = ScoreForHit.ToString();
            GameController.CurrentSessionScore += ScoreForHit;
            GameController.CurrentSessionMoney += (int)(ScoreForHit * GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().MoneyKoefficient);
            HitScored = true;
           
            GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().IncreaseState();
            return;
        }
        
        
        // Outside the tutorial the score depends on how far the axe lands from the light centre,
        // after the axe is shifted left by a quarter of the light width.
        AxePosition = gameObject.GetComponent<AxeScript>().ParentForMoving.transform.position.x;
        LightPosition=GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().Light.transform.position.x;
        LightSize=GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().Light.GetComponent<Projector>().orthographicSize * 0.12f;
        AxePosition -= LightSize / 4f;
        // MinusLength and PlusLength are how far beyond the light's left and right edges a hit
        // still earns points, derived from the axe's DeltaMinus and DeltaPlus.
        MinusLength=Mathf.Abs(gameObject.GetComponent<AxeScript>().DeltaMinus.x)-LightSize/2;
        PlusLength=Mathf.Abs(gameObject.GetComponent<AxeScript>().DeltaPlus.x)-LightSize/2;
        // A hit inside the light gives MaxScoreForHit. Beyond the edge the score drops linearly to
        // 0 over MinusLength or PlusLength. Example: light width 1.2, MinusLength 2.4,
        // MaxScoreForHit 100 and the axe 1.8 left of centre. The hit is 1.2 past the edge, half of
        // 2.4, so it scores 100 − 50 = 50.
        float Delta = Mathf.Abs(LightPosition - AxePosition);
        if (AxePosition <= LightPosition)
        {
            if (Delta <= LightSize / 2)
            {
                ScoreForHit = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().MaxScoreForHit;
            }
            else
                if (Delta - (LightSize / 2) < MinusLength)
                {
                    ScoreForHit = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().MaxScoreForHit - (int)(((Delta - LightSize / 2) / MinusLength) * GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().MaxScoreForHit);
                }
                else
                {
                    ScoreForHit = 0;
                }
        }
        else
        {
            if (Delta <= LightSize / 2)
            {
                ScoreForHit = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().MaxScoreForHit;
            }
            else
                if (Delta - (LightSize / 2) < PlusLength)
                {
                    ScoreForHit = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().MaxScoreForHit - (int)(((Delta - LightSize / 2) / PlusLength) * GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().MaxScoreForHit);
                }
                else
                {
                    ScoreForHit = 0;
                }
        }
        if (ScoreForHit > 0)
        {
            GameObject.FindGameObjectWithTag("SoundsController").GetComponent<SoundsController>().PlaySound(SoundsController.IN_GAME_SOUNDS.LUCKY_SHOT.GetRandom());
        }
        // The popup first shows the base score and is rewritten below if a multiplier applies.
        GameObject score = (GameObject)Instantiate(ScoreMessage);
        score.GetComponent<TextMesh>().text = ScoreForHit.ToString();
        int Multipler = 0;
        string Bonus = string.Empty;
        // A hit at or above TimeIcnreaseScore extends the streak in BonusCounter and adds
        // TimeIncreaseValue seconds to the clock. Any weaker hit resets the streak. From the third
        // hit in a row the score is multiplied. With a gold index above 0 the multiplier is
        // GoldModeRatio[GoldIndex − 1]. Otherwise it is BonusCounter − 1, so the third hit doubles
        // and the fourth triples.
        if (ScoreForHit >= GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().TimeIcnreaseScore)
        {
            GameController.BonusCounter++;
            if (GameController.BonusCounter >= 3)
            {
                if (WoodmaterialProvider.GoldIndex > 0)
                {
                    Multipler = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().GoldModeRatio[WoodmaterialProvider.GoldIndex - 1];
                }
                else
                {
                    Multipler = GameController.BonusCounter-1;
                }
                ScoreForHit *= Multipler;
                Bonus = "x" + Multipler.ToString();
                score.GetComponent<TextMesh>().text = ScoreForHit.ToString();
            }
            GameController.GameTimer += GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().TimeIncreaseValue;
            score.GetComponent<TextMesh>().text = score.GetComponent<TextMesh>().text+"\n+" + GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().TimeIncreaseValue.ToString() + "sec";
            
        }
        else
        {
            GameController.BonusCounter = 0;
        }
        // An empty Bonus string makes SetBonus remove the bonus label.
        GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().SetBonus(Bonus);
        // Money is the final score times MoneyKoefficient, truncated to int.
        GameController.CurrentSessionScore += ScoreForHit;
        GameController.CurrentSessionMoney += (int)(ScoreForHit * GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().MoneyKoefficient);
        HitScored = true;
    }
}
