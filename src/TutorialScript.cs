/*
 * Shows the first-run tutorial as a sequence of sprites and then starts the game. Start disables
 * the main UI and either shows the first sprite or, once the tutorial has been seen, goes straight
 * to the countdown. Each click on this object's collider starts a short delay; when it ends, the
 * next sprite is shown, and after the fourth step the countdown starts, the game is prepared, and
 * the seen flag is saved.
 */
using UnityEngine;

public class TutorialScript : MonoBehaviour {

    public GameObject[] Sprites;
    public Camera CurrentCamera;
    /// <summary>
    /// Zero means idle; any positive value means a step timer is running.
    /// </summary>
    float DelayTime;
    int CurrentIndex;

    public GameObject Instance321;
    GameObject Current321Instance;
    GameController Controller;

    // Use this for initialization
    void Start()
    {
        Controller = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
        Controller.SetMainUIEnabled(false);
        // A saved Tutorial value of 0 means the tutorial has not been completed.
        if (PlayerPrefs.GetInt("Tutorial", 0) == 0)
        {
            Sprites[CurrentIndex].SetActive(true);
        }
        else
        {
            Destroy(Current321Instance);
            Current321Instance = (GameObject)Instantiate(Instance321);
            Current321Instance.SetActive(true);
            GameObject.FindGameObjectWithTag("SoundsController").GetComponent<SoundsController>().PlaySound((int)SoundKeys.ThreeTwoOne);
            Controller.PrepareForNewGame();
            Destroy(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (DelayTime > 0)
        {
            DelayTime += Time.deltaTime;
            // Steps advance 0.3 seconds after the click.
            if (DelayTime >= 0.3f)
            {
                DelayTime = 0;
                CurrentIndex += 1;
                
                // Index 4 ends the tutorial, so Sprites must hold at least indices 0 to 3.
                if (CurrentIndex == 4)
                {
                    Destroy(Current321Instance);
                    Current321Instance = (GameObject)Instantiate(Instance321);
                    Current321Instance.SetActive(true);
                    GameObject.FindGameObjectWithTag("SoundsController").GetComponent<SoundsController>().PlaySound((int)SoundKeys.ThreeTwoOne);
                    Controller.PrepareForNewGame();
                    Destroy(gameObject);
                    // Saving the flag makes later Start calls skip straight to the countdown.
                    PlayerPrefs.SetInt("Tutorial", 1);
                    return;
                }
                else
                {
                    Sprites[CurrentIndex - 1].SetActive(false);
                    Sprites[CurrentIndex].SetActive(true);
                }
            }
        }

        if (Input.GetMouseButtonDown(0))
        {
            Vector3 worldPos=CurrentCamera.ScreenToWorldPoint(Input.mousePosition);
			
			Collider2D[] collidersUnderTouch = Physics2D.OverlapPointAll(worldPos);
			
			foreach (Collider2D col in collidersUnderTouch)
			{
				if (this.collider2D==col)
				{
                    // Setting the frame time starts the timer with a positive value; another click
                    // during the delay restarts it.
                    DelayTime = Time.deltaTime;
				}
			}
        }
    }
}
