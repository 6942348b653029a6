/*
 * Runs once when the offline result scene opens: it shows the stored offline score, advances the
 * level counter for the current mode, adds the score to the running Java ability total and shows
 * the sample answer and the player's answer. Two buttons swap between the answer panel and the
 * result panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class Result2 : MonoBehaviour {

    public Text Score;
    public Text Answer;
    public Text YourAnswer;
    public GameObject PnlAnswer;
    public GameObject PnlResult;

	// Use this for initialization
	void Start () {
        Score.text = "" + PlayerPrefs.GetInt("ScoreOffline");

        // Each visit advances one level: a Difficulty of "Survival" bumps SurLevel and any other
        // value bumps WeLevel, so for example WeLevel 3 becomes 4.
        if (PlayerPrefs.GetString("Difficulty") == "Survival")
        {
            int survivalLVL = PlayerPrefs.GetInt("SurLevel");
            survivalLVL++;
            PlayerPrefs.SetInt("SurLevel", survivalLVL);
        }
        else
        {
            int welvl = PlayerPrefs.GetInt("WeLevel");
            welvl++;
            PlayerPrefs.SetInt("WeLevel", welvl);
        }

        int javaAbility = PlayerPrefs.GetInt("JavaAbility");
        // The total is cumulative: a stored total of 10 and a score of 5 save 15.
        javaAbility = javaAbility + PlayerPrefs.GetInt("ScoreOffline");
        PlayerPrefs.SetInt("JavaAbility", javaAbility);

        string sampleAnswer = PlayerPrefs.GetString("freeAnswer");
        string yourAnswer = PlayerPrefs.GetString("freeAnswer2");

        Answer.text = sampleAnswer;
        YourAnswer.text = yourAnswer; 
	}
    public void CloseAnswer()
    {
        PnlAnswer.SetActive(false);
        PnlResult.SetActive(true);
    }
    public void ShowAnswer()
    {
        PnlAnswer.SetActive(true);
        PnlResult.SetActive(false);
    }

    public void HomePage()
    {
        Application.LoadLevel("main_menu");
        PlayerPrefs.SetString("freeAnswer", "");
        PlayerPrefs.SetString("freeAnswer2", "");
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            
            Application.LoadLevel("main_menu");
            PlayerPrefs.SetString("freeAnswer", "");
        }
    }

   



}
