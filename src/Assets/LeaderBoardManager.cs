/*
 * Uploads the player's name and stored scores, then downloads and shows a leaderboard when the
 * scene starts. Start launches both requests as concurrent coroutines that share LoadingPanel, so
 * the panel is hidden as soon as whichever request finishes first returns. The download fills two
 * text blocks from the same users array, one in received order and one reversed. ASC and DESC
 * switch between the gtxtScore and gtxtScore2 objects, and Escape and GotoHome both load the
 * free_final scene.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;
using UnityEngine.UI;

public class LeaderBoardManager : MonoBehaviour {
    public Text txtScore;
    public Text txtScore2;
    public GameObject gtxtScore;
    public GameObject gtxtScore2;
    public GameObject LoadingPanel;
    public GameObject notYetPanel;
    private string viewLeaderBoardsUrl = "http://quizportal.example/mobile/getLeaderBoards.php";
    private string saveLeaderBoardUrl = "http://quizportal.example/mobile/saveJavaAbility.php?";
    // Use this for initialization
    void Start()
    {
        StartCoroutine(SaveLeaderBoard());
        StartCoroutine(LeaderManager());
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel("free_final");
        }
    }

    public void GotoHome()
    {
        Application.LoadLevel("free_final");
    }

    /// <summary>
    /// These handlers only switch visibility; neither rebuilds nor clears the leaderboard text.
    /// </summary>
    public void ASC()
    {
        gtxtScore.SetActive(true);
        gtxtScore2.SetActive(false);
    }

    public void DESC()
    {
        gtxtScore.SetActive(false);
        gtxtScore2.SetActive(true);
    }

    #region MySQL
    /// <summary>
    /// Sends everything as a GET query string: the three name parts are URL-escaped, while the
    /// JavaAbility, FreeMode and Survival values are plain integers read from PlayerPrefs (0 when
    /// unset). The response body is ignored; only the error state is checked.
    /// </summary>
    IEnumerator SaveLeaderBoard()
    {
        LoadingPanel.SetActive(true);
        string fname = PlayerPrefs.GetString("fname");
        string mi = PlayerPrefs.GetString("mi");
        string lname = PlayerPrefs.GetString("lname");
        string JavaAbility = string.Empty + PlayerPrefs.GetInt("JavaAbility");
        string Survival = string.Empty + PlayerPrefs.GetInt("Survival");
        string FreeMode = string.Empty + PlayerPrefs.GetInt("FreeMode");
        string post_url = saveLeaderBoardUrl + "fname=" + WWW.EscapeURL(fname) + "&mi=" + WWW.EscapeURL(mi) + "&lname=" + WWW.EscapeURL(lname) +
            "&JavaAbility=" + JavaAbility + "&free=" + FreeMode + "&survival=" + Survival;
        Debug.Log(post_url);
        WWW hs_post = new WWW(post_url);
        yield return hs_post;
        if (hs_post.error != null)
        {
            LoadingPanel.SetActive(false);
            print("There was an error posting the high score: " + hs_post.error);
        }
        else
        {
            LoadingPanel.SetActive(false);
        }
    }
    IEnumerator LeaderManager()
    {
        LoadingPanel.SetActive(true);
        string post_url = viewLeaderBoardsUrl;
        Debug.Log(post_url);
        WWW hs_post = new WWW(post_url);
        yield return hs_post;
        if (hs_post.error != null)
        {
            LoadingPanel.SetActive(false);
            print("There was an error posting the high score: " + hs_post.error);
        }
        else
        {
            Debug.Log("result is " + hs_post.text.Trim());
            JSONNode item = JSON.Parse(hs_post.text);
            // An empty body shows notYetPanel; otherwise each entry of the users array becomes one
            // line in each of the two text blocks.
            if (hs_post.text == string.Empty)
            {
                LoadingPanel.SetActive(false);
                notYetPanel.SetActive(true);
            }
            else
            {
                LoadingPanel.SetActive(false);
                // Rows are appended to whatever text txtScore already holds, ranked from 1 in
                // array order; quote characters are stripped from each field's ToString form
                // before it is joined.
                for (int i = 0; i < item["users"].Count; i++)
                {
                    string fname = item["users"][i]["first_name"].ToString();
                    string mi = item["users"][i]["middle_name"].ToString();
                    string lname = item["users"][i]["last_name"].ToString();
                    string score = item["users"][i]["freeMode_Score"].ToString();
                    txtScore.text = txtScore.text + (i + 1) + ".) " + fname.Replace("\"", string.Empty) + " " +
                    mi.Replace("\"", string.Empty) + " " + lname.Replace("\"", string.Empty) + ": " + score.Replace("\"", string.Empty) + "\n";
                }

                // Walks the same array backwards but keeps each row's original rank, so with three
                // users txtScore2 reads 3.), 2.), 1.) from top to bottom.
                for (int i = item["users"].Count-1; i >= 0; i--)
                {
                    string fname = item["users"][i]["first_name"].ToString();
                    string mi = item["users"][i]["middle_name"].ToString();
                    string lname = item["users"][i]["last_name"].ToString();
                    string score = item["users"][i]["freeMode_Score"].ToString();
                    txtScore2.text = txtScore2.text + (i + 1) + ".) " + fname.Replace("\"", string.Empty) + " " +
                    mi.Replace("\"", string.Empty) + " " + lname.Replace("\"", string.Empty) + ": " + score.Replace("\"", string.Empty) + "\n";
                    
                    Debug.Log(item["users"][i]["stud_Lastname"]);
                }
            }
        }
    }
    #endregion
}
