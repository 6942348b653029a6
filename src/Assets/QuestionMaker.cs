/*
 * Runs a multiple-choice quiz: Start loads the questions for the quiz ID stored under act_ID, and
 * each choice button handler checks its letter against the current answer. A question's flag gives
 * how many correct letters must be picked; on multi-answer questions a correct pick disables its
 * button and counts down flagtext, while a wrong pick or the last needed pick calls DestroyAll.
 * DestroyAll adds a point to ScoreCustom and to one category total only when every required letter
 * was picked, then shows the next question or loads the Quiz3 scene after the last one. The
 * parallel lists hold one entry per question at the same index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using SimpleJSON;
using UnityEngine.UI;

public class QuestionMaker : MonoBehaviour {
    public GameObject buttonA;
    public GameObject buttonB;
    public GameObject buttonC;
    public GameObject buttonD;
    public GameObject Label;
    public Button btnA;
    public Button btnB;
    public Button btnC;
    public Button btnD;
    public GameObject LoadingPanel;
    public GameObject NextPanel;

    float desireNumber = 0.0f;
    float initialNumber = 0.0f;
    float currentNumber = 0.0f;
    /// <summary>
    /// Index of the last question, set to the number of loaded questions minus one; DestroyAll
    /// moves on while MinCount is below it.
    /// </summary>
    int CountScrabble = 0;
    /// <summary>
    /// Index of the question currently on screen; starts at 0 and only grows.
    /// </summary>
    int MinCount = 0;
    string viewMcqUrl = "http://quizportal.example/mobile/getMcq.php?";
    /// <summary>
    /// These lists are filled together in GetMcqActivity, so index i in each describes the same
    /// question.
    /// </summary>
    List<string> question = new List<string>();
    List<string> choicesA = new List<string>();
    List<string> choicesB = new List<string>();
    List<string> choicesC = new List<string>();
    List<string> choicesD = new List<string>();
    List<string> Answer = new List<string>();
    List<string> Category = new List<string>();
    List<int> flag = new List<int>();
    int score = 100;
    public string answertext;
    /// <summary>
    /// Letters still to be picked on the current question; the choice handlers decrement it, while
    /// flagtext2 keeps the question's original flag for scoring.
    /// </summary>
    public int flagtext;
    public int flagtext2;
    /// <summary>
    /// Correct letters picked on the current question; DestroyAll compares it with flagtext2 and
    /// then resets it to 0.
    /// </summary>
    public int countScore;

    void Start()
    {
        // act_ID must be set in PlayerPrefs before this scene loads; when it is unset GetInt
        // returns 0 and quiz 0 is requested.
        StartCoroutine(GetMcqActivity(PlayerPrefs.GetInt("act_ID")));
    }
#region MySQL
    IEnumerator GetMcqActivity(int quiz_ID)
    {
        LoadingPanel.SetActive(true);
        string post_url = viewMcqUrl + "quiz_ID=" + quiz_ID;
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
            Debug.Log(hs_post.text);
            JSONNode item = JSON.Parse(hs_post.text);
            // With 5 questions CountScrabble becomes 4, the index of the final question.
            CountScrabble = item["scores"].Count - 1;
            // An empty scores array goes straight to Quiz3, and the yield break keeps the display
            // code below from running.
            if (item["scores"].Count == 0)
            {
                Application.LoadLevel("Quiz3");
                Debug.Log("Youre Score" + PlayerPrefs.GetInt("ScoreCustom"));
                yield break;
            }
            else
            {
				for (int index = 0; index < item["scores"].Count; index++)
				{
					question.Add(item["scores"][index]["mcq_question"]);
					choicesA.Add(item["scores"][index]["mcq_choiceA"]);
					choicesB.Add(item["scores"][index]["mcq_choiceB"]);
					choicesC.Add(item["scores"][index]["mcq_choiceC"]);
					choicesD.Add(item["scores"][index]["mcq_choiceD"]);
					Answer.Add(item["scores"][index]["mcq_correctAnswer"]);
					flag.Add(item["scores"][index]["flag"]);
					Category.Add(item["scores"][index]["category"]);
				}
            }
        }
        // Shows question 0; question and choices are upper-cased, and so is the answer, so the
        // letter checks in the handlers match whatever case the server sent.
        Label.GetComponent<Text>().text = question[MinCount].ToUpper();
        buttonA.GetComponentInChildren<Text>().text = choicesA[MinCount].ToUpper();
        buttonB.GetComponentInChildren<Text>().text = choicesB[MinCount].ToUpper();
        buttonC.GetComponentInChildren<Text>().text = choicesC[MinCount].ToUpper();
        buttonD.GetComponentInChildren<Text>().text = choicesD[MinCount].ToUpper();
        answertext = Answer[MinCount].ToUpper();
        flagtext = flag[MinCount];
        flagtext2 = flag[MinCount];
        Debug.Log(Category[MinCount]);
    }
#endregion




    /// <summary>
    /// The three branches differ only in the flag value, so a point is given when the flag is 1, 2
    /// or 3 and countScore equals it. For example, flag 2 with answer "AC": picking A then C gives
    /// countScore 2 and one point, while picking A then B gives countScore 1 and none. Category
    /// "Analytical" raises game_Analytical; any other category raises game_Remembering.
    /// </summary>
    public void DestroyAll()
    {

        if (flagtext2 == 1)
        {
            if (countScore == 1)
            {
                int scoreupdate = PlayerPrefs.GetInt("ScoreCustom");
                scoreupdate++;
                if (Category[MinCount] == "Analytical")
                {
                    int categoryScore = PlayerPrefs.GetInt("game_Analytical");
                    categoryScore++;
                    PlayerPrefs.SetInt("game_Analytical", categoryScore);
                    Debug.Log("Analytical score is " + categoryScore);
                }
                else
                {
                    int categoryScore = PlayerPrefs.GetInt("game_Remembering");
                    categoryScore++;
                    PlayerPrefs.SetInt("game_Remembering", categoryScore);
                    Debug.Log("Remembering score is " + categoryScore);
                }
                PlayerPrefs.SetInt("ScoreCustom", scoreupdate);
            }
        }
        if (flagtext2 == 2)
        {
            if (countScore == 2)
            {
                int scoreupdate = PlayerPrefs.GetInt("ScoreCustom");
                scoreupdate++;
                if (Category[MinCount] == "Analytical")
                {
                    int categoryScore = PlayerPrefs.GetInt("game_Analytical");
                    categoryScore++;
                    PlayerPrefs.SetInt("game_Analytical", categoryScore);
                    Debug.Log("Analytical score is " + categoryScore);
                }
                else
                {
                    int categoryScore = PlayerPrefs.GetInt("game_Remembering");
                    categoryScore++;
                    PlayerPrefs.SetInt("game_Remembering", categoryScore);
                    Debug.Log("Remembering score is " + categoryScore);
                }
                PlayerPrefs.SetInt("ScoreCustom", scoreupdate);
            }
        }
        if (flagtext2 == 3)
        {
            if (countScore == 3)
            {
                int scoreupdate = PlayerPrefs.GetInt("ScoreCustom");
                scoreupdate++;
                if (Category[MinCount] == "Analytical")
                {
                    int categoryScore = PlayerPrefs.GetInt("game_Analytical");
                    categoryScore++;
                    PlayerPrefs.SetInt("game_Analytical", categoryScore);
                    Debug.Log("Analytical score is " + categoryScore);
                }
                else
                {
                    int categoryScore = PlayerPrefs.GetInt("game_Remembering");
                    categoryScore++;
                    PlayerPrefs.SetInt("game_Remembering", categoryScore);
                    Debug.Log("Remembering score is " + categoryScore);
                }
                PlayerPrefs.SetInt("ScoreCustom", scoreupdate);
            }
        }
        // countScore is cleared whether or not a point was given, so the next question starts from
        // zero.
        countScore = 0;
        // While more questions remain, all four buttons are re-enabled because multi-answer picks
        // disabled some, then the next question is shown the same way as in GetMcqActivity; after
        // the last one the Quiz3 scene loads.
        if ((MinCount < (CountScrabble)))
        {
            Label.GetComponent<Text>().text = string.Empty;
            btnA.interactable = true;
            btnB.interactable = true;
            btnC.interactable = true;
            btnD.interactable = true;
            MinCount += 1;
            Label.GetComponent<Text>().text = question[MinCount].ToUpper();
            buttonA.GetComponentInChildren<Text>().text = choicesA[MinCount].ToUpper();
            buttonB.GetComponentInChildren<Text>().text = choicesB[MinCount].ToUpper();
            buttonC.GetComponentInChildren<Text>().text = choicesC[MinCount].ToUpper();
            buttonD.GetComponentInChildren<Text>().text = choicesD[MinCount].ToUpper();
            answertext = Answer[MinCount].ToUpper();
            flagtext = flag[MinCount];
            flagtext2 = flag[MinCount];
        }
        else {
            Application.LoadLevel("Quiz3");
            Debug.Log("Youre Score MCQ" + PlayerPrefs.GetInt("ScoreCustom"));
        }
    }

    /// <summary>
    /// Builds a random permutation by repeatedly taking the character at a random position of what
    /// remains and removing it; Random.Range with int arguments excludes the upper bound, so every
    /// remaining position can be chosen. For "abc", picking index 1, then 0, then 0 yields "bac".
    /// An empty string returns an empty string.
    /// </summary>
    public string ScrambleWord(string word)
    {
        var result = new char[word.Length];
        var index = 0;
        while (word.Length > 0)
        {
            var nextCharIndex = Random.Range(0, word.Length);
            result[index] = word[nextCharIndex];
            word = word.Substring(0, nextCharIndex) + word.Substring(nextCharIndex + 1);
            ++index;
        }
        return new string(result);
    }
    #region MySQL
    public void submitQuestion()
    {
    }
    #endregion
    public void ChoiceA() {
        // A wrong letter, or any pick when only one letter is still needed, ends the question
        // through DestroyAll, counting the pick first if it is correct.
        if (flagtext == 1 || !answertext.Contains("A")) {
            if (answertext.Contains("A"))
            {
                countScore = countScore + 1;
                DestroyAll();
            } else {
                DestroyAll();
            }
        }
        else if (flagtext == 2)
        {
            // On a question still needing two or three letters, a correct pick is counted, lowers
            // flagtext and disables this button so it cannot be counted twice, and the question
            // stays on screen. A correct pick when flagtext is outside 1 to 3 changes nothing.
            if (answertext.Contains("A"))
            {
                countScore = countScore + 1;
                flagtext = flagtext - 1;
                btnA.interactable = false;
            }
        }
        else if (flagtext == 3)
        {
            if (answertext.Contains("A"))
            {
                countScore = countScore + 1;
                flagtext = flagtext - 1;
                btnA.interactable = false;
            }
        }

    }
    public void ChoiceB()
    {
        // Same rules as ChoiceA, applied to letter B.
        if (flagtext == 1 || !answertext.Contains("B"))
        {
            if (answertext.Contains("B"))
            {
                countScore = countScore + 1;
                DestroyAll();
            }
            else
            {
                DestroyAll();
            }
        }
        else if (flagtext == 2)
        {
            if (answertext.Contains("B"))
            {
                countScore = countScore + 1;
                flagtext = flagtext - 1;
                btnB.interactable = false;
            }
        }
        else if (flagtext == 3)
        {
            if (answertext.Contains("B"))
            {
                countScore = countScore + 1;
                flagtext = flagtext - 1;
                btnB.interactable = false;
            }
        }
    }
    public void ChoiceC()
    {
        // Same rules as ChoiceA, applied to letter C.
        if (flagtext == 1 || !answertext.Contains("C"))
        {
            if (answertext.Contains("C"))
            {
                countScore = countScore + 1;
                DestroyAll();
            }
            else
            {
                DestroyAll();
            }
        }
        else if (flagtext == 2)
        {
            if (answertext.Contains("C"))
            {
                countScore = countScore + 1;
                flagtext = flagtext - 1;
                btnC.interactable = false;
            }
        }
        else if (flagtext == 3)
        {
            if (answertext.Contains("C"))
            {
                countScore = countScore + 1;
                flagtext = flagtext - 1;
                btnC.interactable = false;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Escape leaves the quiz for the main menu without scoring the current question.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            Application.LoadLevel("main_menu");//go to maim menu
        }
    }

    public void ChoiceD()
    {
        // Same rules as ChoiceA, applied to letter D.
        if (flagtext == 1 || !answertext.Contains("D"))
        {
            if (answertext.Contains("D"))
            {
                countScore = countScore + 1;
                DestroyAll();
            }
            else
            {
                DestroyAll();
            }
        }
        else if (flagtext == 2)
        {
            if (answertext.Contains("D"))
            {
                countScore = countScore + 1;
                flagtext = flagtext - 1;
                btnD.interactable = false;
            }
        }
        else if (flagtext == 3)
        {
            if (answertext.Contains("D"))
            {
                countScore = countScore + 1;
                flagtext = flagtext - 1;
                btnD.interactable = false;
            }
        }
    }
}
