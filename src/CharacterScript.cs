/*
 * Drives the character model. Start finds the axe and cloth providers, dresses the model through
 * RefreshMaterials and plays a reaction once after a new axe is bought. Update cycles idle
 * animations and, outside scene index 2, plays a tap reaction with a voice line when the
 * character's own collider is tapped. RefreshMaterials shows one model per slot and gives it the
 * current material.
 */
using UnityEngine;

public class CharacterScript : MonoBehaviour
{
    public float StartActionTimeMin;
    public float StartActionTimeMax;
    float CurrentStartActionTime;

    public AxeProvider axeProvider;
    public ClothProvider clothProvider;

    public GameObject[] Axes;
    public GameObject[] Body;
    public GameObject[] Boots;
    public GameObject[] Glove;
    public GameObject[] Hat;
    public GameObject[] Jacket;
    public GameObject[] Pants;
    public Camera CurrentCamera;

    float Timer;

    void Start()
    {
        axeProvider = GameObject.FindGameObjectWithTag("AxeProvider").GetComponent<AxeProvider>();
        clothProvider = GameObject.FindGameObjectWithTag("ClothProvider").GetComponent<ClothProvider>();

        // The pause before an IdleAction is drawn once, between the min and max, and reused for
        // every later cycle.
        CurrentStartActionTime = Random.RandomRange(StartActionTimeMin, StartActionTimeMax);

        RefreshMaterials();
        if (AxeProvider.NewAxe)
        {
            GetComponent<Animation>().Play("NewAxeReaction");
            GameObject.FindGameObjectWithTag("SoundsController").GetComponent<SoundsController>().PlaySound((int)SoundKeys.ConfirmToAxeVoice);
            // Clearing NewAxe makes the reaction play only once per purchase.
            AxeProvider.NewAxe = false;
        }
    }

    void Update()
    {
        // Timer keeps counting during other clips. Once it passes the drawn time, IdleAction
        // starts as soon as nothing is playing and Timer restarts from zero; at any other moment
        // with nothing playing, IdleNormal starts.
        Timer += Time.deltaTime;
        if ((Timer >= CurrentStartActionTime) && (!GetComponent<Animation>().isPlaying))
        {
            Timer = 0f;
            GetComponent<Animation>().Play("IdleAction");
        }
        if (!GetComponent<Animation>().isPlaying)
            GetComponent<Animation>().Play("IdleNormal");

        // Scene index 2 ignores taps on the character.
        if (Application.loadedLevel == 2)
            return;
        if (Input.GetMouseButtonDown(0))
        {
            Vector3 point = CurrentCamera.ScreenToWorldPoint(Input.mousePosition);
            Collider2D[] Colliders = Physics2D.OverlapPointAll(point);
            foreach (Collider2D c in Colliders)
                if (collider2D == c)
                {
                    GetComponent<Animation>().Play("TapReaction");
                    GameObject.FindGameObjectWithTag("SoundsController").GetComponent<SoundsController>().PlaySound((int)SoundKeys.YouCanBetterVoice);
                }
        }
    }

    /// <summary>
    /// Each slot follows one pattern: hide all its models, show the one at the provider's index and
    /// set its material, so every index must be in range of its array. The Body slot uses the head
    /// model and material.
    /// </summary>
    public void RefreshMaterials()
    {
        foreach (GameObject o in Axes)
            o.SetActive(false);
        // The axe model index and the chosen axe come from AxeProvider statics, and the material
        // comes from that axe's model.
        Axes[AxeProvider.CurrentModelIndex].SetActive(true);
        Axes[AxeProvider.CurrentModelIndex].renderer.material = axeProvider.Axes[AxeProvider.CurrentAxe].GetComponent<MainAxeScript>().Model.GetComponent<AxeScript>().AxeMaterial;

        foreach (GameObject o in Boots)
            o.SetActive(false);
        Boots[clothProvider.GetCurrentBootsModel()].SetActive(true);
        Boots[clothProvider.GetCurrentBootsModel()].renderer.material = clothProvider.GetCurrentBoots();

        foreach (GameObject o in Glove)
            o.SetActive(false);
        Glove[clothProvider.GetCurrentGlovesModel()].SetActive(true);
        Glove[clothProvider.GetCurrentGlovesModel()].renderer.material = clothProvider.GetCurrentGloves();

        foreach (GameObject o in Hat)
            o.SetActive(false);
        Hat[clothProvider.GetCurrentHatModel()].SetActive(true);
        Hat[clothProvider.GetCurrentHatModel()].renderer.material = clothProvider.GetCurrentHat();

        foreach (GameObject o in Jacket)
            o.SetActive(false);
        Jacket[clothProvider.GetCurrentJacketModel()].SetActive(true);
        Jacket[clothProvider.GetCurrentJacketModel()].renderer.material = clothProvider.GetCurrentJacket();

        foreach (GameObject o in Pants)
            o.SetActive(false);
        Pants[clothProvider.GetCurrentPantsModel()].SetActive(true);
        Pants[clothProvider.GetCurrentPantsModel()].renderer.material = clothProvider.GetCurrentPants();

        foreach (GameObject o in Body)
            o.SetActive(false);
        Body[clothProvider.GetCurrentHeadModel()].SetActive(true);
        Body[clothProvider.GetCurrentHeadModel()].renderer.material = clothProvider.GetCurrentHead();
    }
}
