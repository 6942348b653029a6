/*
 * Plays a server-hosted series of scramble questions for the activity saved as act_ID. Start sets
 * the ScoreCustom, game_Analytical and game_Remembering preferences to zero. GetScrambleActivity
 * then downloads all entries into four parallel lists indexed by MinCount and shows the first one.
 * Letter buttons add to answertext; submitQuestion scores a correct answer into the total and into
 * one category counter. Either way it calls DestroyAll, which clears the board and shows the next
 * entry, or loads Quiz2 after the last one. Words arrive already scrambled and are only uppercased
 * for display.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Data;
using Mono.Data.Sqlite;
using SimpleJSON;
public class FillIntheBlankCustom : MonoBehaviour
{



    public GameObject buttonPrefab;
    public GameObject buttonHint;

    public GameObject LoadingPanel;
    public GameObject PanelSuccess;
    public GameObject PanelFailed;
    public GameObject Label;
    public GameObject HintAvail;
    public GameObject HintLabel;
    public Transform ParentPanel;
    public Transform AParentPanel;

    public string text;
    public string hint;

    public string answertext;
    string conn;
    string sqlQuery;
    IDbConnection dbconn;
    IDbCommand dbcmd;

    private float desireNumber;
    private float initialNumber;
    private float currentNumber;

    private string viewScrambleUrl = "http://quizserver.example/mobile/getScramblequiz.php?";
    /// <summary>
    /// Words, Answers, Hints and Category are filled together, so one index points to the same
    /// entry in all four.
    /// </summary>
    private List<string> Words = new List<string>();
    private List<string> Answers = new List<string>();
    private List<string> Hints = new List<string>();
    private List<string> Category = new List<string>();

    /// <summary>
    /// Index of the last entry; DestroyAll stops advancing at this bound.
    /// </summary>
    private int CountScrabble;
    private int score = 1;

    /// <summary>
    /// Index of the entry on screen, starting at 0.
    /// </summary>
    private int MinCount;
    void Start()
    {

        // The counters restart at zero each time this scene plays, so the totals cover only this
        // activity.
        PlayerPrefs.SetInt("ScoreCustom", 0);
        PlayerPrefs.SetInt("game_Analytical", 0);
        PlayerPrefs.SetInt("game_Remembering", 0);

        StartCoroutine(GetScrambleActivity(PlayerPrefs.GetInt("act_ID")));

    }



    IEnumerator GetScrambleActivity(int quiz_ID)
    {
        LoadingPanel.SetActive(true);
        string post_url = viewScrambleUrl + "quiz_ID=" + quiz_ID;
        WWW hs_post = new WWW(post_url);
        yield return hs_post;
        
        if (hs_post.error != null)
        {
            LoadingPanel.SetActive(false);
            print("There was an error posting the high score: " + hs_post.error);
            yield break;
        }
        else
        {
            LoadingPanel.SetActive(false);
            var N = JSON.Parse(hs_post.text);
            // For 3 entries this is 2; with none it is -1, but the branch just below leaves the
            // scene before the value is used.
            CountScrabble = N["scores"].Count-1;
            if (N["scores"].Count == 0)
            {
                Application.LoadLevel("Quiz2");
                yield break;
            }
            // In each entry, scramble_Word gives the shown letters, s_word the answer,
            // scramble_Clue the hint and category the scoring bucket.
            for (int i = 0; i < N["scores"].Count; i++)
            {
                Words.Add(N["scores"][i]["scramble_Word"]);
                Answers.Add(N["scores"][i]["s_word"]);
                Hints.Add(N["scores"][i]["scramble_Clue"]);
                Category.Add(N["scores"][i]["category"]);
            }
        }
            // Reached only after a successful fetch with at least one entry, so index 0 exists.
            text = Answers[MinCount].ToUpper();
            hint = Hints[MinCount];
            HintLabel.GetComponent<Text>().text = hint;
            Debug.Log(Category[MinCount]);
            getQuestion(Words[MinCount].ToUpper());
        }


    public void ViewHint()
    {

        // getQuestion enables the hint button again for each new question.
        buttonHint.GetComponent<Button>().interactable = false;
    }

    public void DestroyAll()
    {
        // With 3 entries it advances after entries 0 and 1; after entry 2, MinCount equals
        // CountScrabble and Quiz2 loads.
        if (MinCount < CountScrabble)
        {
            Label.GetComponent<Text>().text = string.Empty;
            answertext = string.Empty;
            int childs = ParentPanel.transform.childCount;
            // Removes the previous letter buttons before new ones with the same index names are
            // created.
            for (int i = childs - 1; i >= 0; i--)
            {
                Destroy(ParentPanel.transform.GetChild(i).gameObject);
            }
            MinCount = MinCount + 1;
            text = Answers[MinCount].ToUpper();
            hint = Hints[MinCount];
            HintLabel.GetComponent<Text>().text = hint;
            getQuestion(Words[MinCount].ToUpper());
        }
         else
        {
            Application.LoadLevel("Quiz2");
            Debug.Log("Youre Score" + PlayerPrefs.GetInt("ScoreCustom"));
        }
    }

    public void NextQuiz() {
        Application.LoadLevel("Quiz2");
    }
    public string ScrambleWord(string word)
    {
        char[] ScrambledWord = new char[word.Length];
        int position = 0;

        while (word.Length > 0)
        {
            int Index = UnityEngine.Random.Range(0, word.Length);
            ScrambledWord[position] = word[Index];
            word = word.Substring(0, Index) + word.Substring(Index + 1);
            position++;
        }

        return new string(ScrambledWord);
    }
    public void submitQuestion()
    {
        if (Label.GetComponent<Text>().text == string.Empty)
        {

        }
        else
        {
            // Compares answertext directly; it must match the uppercased answer exactly.
            if (answertext == text)
            {
                int Current = PlayerPrefs.GetInt("ScoreCustom");
                Current = Current + 1;
                PlayerPrefs.SetInt("ScoreCustom", Current);
                // Any category other than "Analytical" counts toward game_Remembering.
                if (Category[MinCount] == "Analytical")
                {
                    int CurrentCat = PlayerPrefs.GetInt("game_Analytical");
                    CurrentCat = CurrentCat + 1;
                    PlayerPrefs.SetInt("game_Analytical", CurrentCat);
                    Debug.Log("Analytical score is " + CurrentCat);
                }
                else {
                    int CurrentCat = PlayerPrefs.GetInt("game_Remembering");
                    CurrentCat = CurrentCat + 1;
                    PlayerPrefs.SetInt("game_Remembering", CurrentCat);
                    Debug.Log("Remembering score is " + CurrentCat);
                }
                


             // Both branches move on, so each question takes a single submission.
             DestroyAll();

            }
            else
            {
             DestroyAll();
            }
        }
    }


    public void getQuestion(string a)
    {
        buttonHint.GetComponent<Button>().interactable = true;

        for (int i = 0; i < a.Length; i++)
        {
            GameObject go = (GameObject)Instantiate(buttonPrefab);

            go.transform.SetParent(ParentPanel);

            go.name = Convert.ToString(i);
            go.GetComponentInChildren<Text>().text = Convert.ToString(a[i]);

            go.GetComponent<Button>().onClick.AddListener(() => { OnButtonClick(go.name, go.GetComponentInChildren<Text>().text); });

            Debug.Log(Convert.ToString(a[i]));


        }
    }


    public void OnButtonClick(string Name, string ID)

    {
        GameObject clicked = GameObject.Find(Name);
        answertext = answertext + ID;

        clicked.GetComponent<Button>().interactable = false;
        Label.GetComponent<Text>().text = answertext;

    }
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel("main_menu");
        }
    }
    public void reset()
    {

        answertext = string.Empty;


        // Assumes the button count equals the answer length, which holds only when the scrambled
        // word and the answer are the same length.
        for (int i = 0; i < text.Length; i++)
        {
            GameObject clicked = GameObject.Find(Convert.ToString(i));
            clicked.GetComponent<Button>().interactable = true;

        }
        Label.GetComponent<Text>().text = answertext;
    }

    public void hintText() { 
    
    }

}
