/*
 * Reads the finished attempt's score, skill points and identifiers from PlayerPrefs when the scene
 * starts, and sends them to the server as query parameters of a single GET request. A loading
 * panel covers the wait. On success the result panel and the score appear; on a network error the
 * loading panel is hidden and nothing else is shown.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Result : MonoBehaviour {

    public GameObject LoadingPanel;
    public GameObject NextPanel;
    public Text Score;

    int activity_ID;
    string club_ID;
    string stud_ID;
    string category;

    int act_ID;

    //Attempts
    public int attempt_num = 0;
    /// <summary>
    /// This is not read from PlayerPrefs, so the request carries the field's own value, which is 0
    /// unless it is set in the Inspector.
    /// </summary>
    public int attempt_score = 0;

    public int game_Analytical = 0;
    public int game_Remembering = 0;
    string saveScoreUrl = "http://learnquiz.example/mobile/saveScore.php?";

    // Use this for initialization
    void Start()
    {
        attempt_score = PlayerPrefs.GetInt("ScoreCustom");
        game_Analytical = PlayerPrefs.GetInt("game_Analytical");
        game_Remembering = PlayerPrefs.GetInt("game_Remembering");
        act_ID = PlayerPrefs.GetInt("act_ID");
        club_ID = PlayerPrefs.GetString("club_ID");
        stud_ID = PlayerPrefs.GetString("stud_dataID");
        category = PlayerPrefs.GetString("category");


        Debug.Log(PlayerPrefs.GetInt("act_ID"));
        Debug.Log(PlayerPrefs.GetString("club_ID"));
        Debug.Log(PlayerPrefs.GetString("stud_dataID"));
        
        // The activity ID is passed as quiz_ID and is also sent from the act_ID field, so both
        // parameters carry the same number; for example, 12 gives quiz_ID=12&act_ID=12.
        StartCoroutine(SaveActivityScore(""+ PlayerPrefs.GetInt("act_ID")));
    }

    IEnumerator SaveActivityScore(string quiz_ID)
    {
        LoadingPanel.SetActive(true);
        string post_url = saveScoreUrl + "quiz_ID=" + quiz_ID + "&act_ID=" + act_ID + "&club_ID=" + club_ID + "&stud_ID=" + stud_ID + "&attempt_num=" + attempt_num + "&attempt_score=" + attempt_score + "&category=" + category + "&game_Remembering=" + game_Remembering + "&game_Analytical=" + game_Analytical;

        Debug.Log(post_url);

        // Post the URL to the site and create a download object to get the result.
        WWW hs_post = new WWW(post_url);
        yield return hs_post; // Wait until the download is done

        if (hs_post.error != null)
        {
            LoadingPanel.SetActive(false);
            print("There was an error posting the high score: " + hs_post.error);
        }
        else
        {
            Debug.Log(hs_post.text);
            LoadingPanel.SetActive(false);
            NextPanel.SetActive(true);
            Score.text = "" + attempt_score;
            
        }
    }

    public void HomePage()
    {
        Application.LoadLevel("main_menu");
    }
    
}
