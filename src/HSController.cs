/*
 * Sends and fetches leaderboard data over HTTP with Unity's WWW coroutines and hands the results
 * back through public flags and a shared line array. PostScores submits a name, score and ID,
 * stores the ID the server returns along with the posted score, and then opens the leaderboard.
 * GetScores and GetCurrentScores both write into Parts and raise Ready or ResultReady, which the
 * polling caller must reset. Since both fill the same Parts, one response should be read before
 * the other request is started.
 */
using UnityEngine;
using System.Collections;

public class HSController : MonoBehaviour
{
    public bool Ready = false;
    public bool ResultReady = false;
    public string[] Parts;
	string secretKey = "mySecretKey";
	string addScoreURL = "http://games.example//addscore2v_lumber.php?";
	string highscoreURL = "http://games.example//display_lumber.php";
    string currentscoreURL = "http://games.example//current_score_lumber.php?";

	void Start()
    {
	
	}

    public IEnumerator PostScores(string name, int score, int ID)
    {
        Debug.Log("PostedID " + ID);
		// The name is URL-escaped, and a fresh GUID is added to every request, so two otherwise
		// identical posts still differ.
		string post_url = addScoreURL + 
			"name=" + WWW.EscapeURL (name) + 
			"&score=" + score +
            "&id=" + ID +
			"&guid=" + System.Guid.NewGuid();
        
		WWW hs_post = new WWW (post_url);
		yield return hs_post;
		if (hs_post.error != null) {
			Debug.Log(hs_post.error);
		} else {
            // The response body must be a plain integer; any other text makes Convert.ToInt32
            // throw, which ends the coroutine before the leaderboard opens.
            PlayerPrefs.SetInt("ID", System.Convert.ToInt32(hs_post.text));
            AntiCheat.SetInt("LastPostedScore", score);
            Debug.Log("ID" + hs_post.text);
            Debug.Log("LastPostedScore" + score);
		}
        Debug.Log(hs_post.text);
        // This runs whether or not the post failed.
        GameObject.FindGameObjectWithTag("ButtonsHandler").GetComponent<ButtonsHandlerScript>().GoToLeaderboard();
    }

	public IEnumerator GetScores()
    {
		WWW hs_get = new WWW (highscoreURL);
		yield return hs_get;
		
		if (hs_get.error != null) {
			Debug.Log("There was an error getting the high score: " + hs_get.error);
		} else {
            // Each response line becomes one entry, and Ready is raised only on success.
            Parts = hs_get.text.Split('\n');
            Ready = true;
		}
	}

    public IEnumerator GetCurrentScores(int ID)
    {
        string get_url = currentscoreURL + 
                          "firstid=" + ID;

        Debug.Log(get_url);
        WWW hs_get = new WWW(get_url);
        yield return hs_get;

        if (hs_get.error != null)
        {
            Debug.Log("There was an error getting the high score: " + hs_get.error);
        }
        else
        {
            Debug.Log(hs_get.text);
            Parts = hs_get.text.Split('\n');
            ResultReady = true;
        }
    }

}
