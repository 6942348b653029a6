/*
 * Runs one offline word-scramble puzzle for the current level. Start builds the SQLite path and
 * reads the word and hint for the row whose scramble_ID equals the WeLevel preference. It then
 * uppercases the word and creates one letter button per character of a shuffled copy. Each press
 * appends that letter to answertext and disables the button; reset re-enables the buttons by their
 * index names, and submitQuestion compares the result with the word. A correct answer adds one to
 * WeLevel and to JavaAbility and sets desireNumber, which Update then counts numberText toward.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Data;
using Mono.Data.Sqlite;

public class FillIntheBlank : MonoBehaviour
{


    public GameObject pnlQuiz;
    public GameObject pnlScramble;
    public GameObject pnlFillIntheBlank;
    public GameObject buttonPrefab;
    public GameObject buttonHint;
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


    public Text numberText;
    private float desireNumber;
    private float initialNumber;
    private float currentNumber;

    /// <summary>
    /// Speed factor for the number count; Update shows how each step is sized from it.
    /// </summary>
    public float animation = 50.5f;

    /// <summary>
    /// Points for a correct answer; they are added to JavaAbility and used as the count target.
    /// </summary>
    private int score = 1;
    void Start()
    {
        
        conn = "URI=file:" + Application.dataPath + "/Plugins/code2learndb.db";
        // GetInt returns 0 when WeLevel was never saved, so a new player reads the row with ID
        // "0".
        readers("" + PlayerPrefs.GetInt("WeLevel"));

        HintAvail.GetComponent<Text>().text = "x " + PlayerPrefs.GetInt("Hint");
        HintLabel.GetComponent<Text>().text = hint;
        // Runs after readers so that the shuffled letters and the comparison in submitQuestion
        // both use the uppercase word.
        text = text.ToUpper();
        getQuestion(ScrambleWord(text));
        


    }

    /// <summary>
    /// Builds a random permutation by taking a random remaining character and cutting it out, until
    /// the word is empty. For "ABC", picking index 1 gives 'B' and leaves "AC". Random.Range with
    /// ints never returns the upper bound. The length stays the same, which reset relies on.
    /// </summary>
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
    public void submitQuestion() {
        // An empty answer is ignored and no panel changes.
        if (Label.GetComponent<Text>().text == string.Empty)
        {

        }
        else {
            // The displayed text mirrors answertext and is compared with the uppercase word.
            if (Label.GetComponent<Text>().text == text)
            {
                PanelSuccess.SetActive(true);
                PanelFailed.SetActive(false);
                int WeCurrent = PlayerPrefs.GetInt("WeLevel");
                WeCurrent = WeCurrent + 1;
                int current = PlayerPrefs.GetInt("JavaAbility");
                current = current + score;
                PlayerPrefs.SetInt("JavaAbility", current);
                PlayerPrefs.SetInt("WeLevel", WeCurrent);
                desireNumber = score;

            }
            else
            {
                PanelSuccess.SetActive(false);
                PanelFailed.SetActive(true);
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

            // Buttons are named by index, "0", "1" and so on, so OnButtonClick and reset can find
            // them with GameObject.Find. That search sees only active objects and returns the
            // first match by name.
            go.name = Convert.ToString(i);
            go.GetComponentInChildren<Text>().text = Convert.ToString(a[i]);

            // go is declared inside the loop, so each listener keeps its own button.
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
    public void reset()
    {

        answertext = string.Empty;


        // Loops over text.Length, which equals the button count because scrambling keeps the
        // length.
        for (int i = 0; i < text.Length; i++)
        {
            GameObject clicked = GameObject.Find(Convert.ToString(i));
            clicked.GetComponent<Button>().interactable = true;

        }
        Label.GetComponent<Text>().text = answertext;
    }
    void readers(string id)
    {
        using (dbconn = new SqliteConnection(conn))
        {
            dbconn.Open();

            dbcmd = dbconn.CreateCommand();
            sqlQuery = "SELECT * FROM qscram where scramble_ID = @id";

            dbcmd.CommandText = sqlQuery;
            AddParameter(dbcmd, "@id", id);
            IDataReader reader = dbcmd.ExecuteReader();
            while (reader.Read())
            {


                // If several rows match, the last row read sets both text and hint.
                text = reader.GetString(1);
                hint = reader.GetString(2);



            }
            reader.Close();
            reader = null;
            dbcmd.Dispose();
            dbcmd = null;
            dbconn.Close();
            dbconn = null;
        }

    }

    void AddParameter(IDbCommand command, string name, object value)
    {
        IDbDataParameter parameter = command.CreateParameter();
        parameter.ParameterName = name;
        parameter.Value = value;
        command.Parameters.Add(parameter);
    }

    public void btnNextMcq()
    {

        

    }
    public void SetNumber(float value)
    {
        initialNumber = currentNumber;
        desireNumber = value;
    }

    public void BacktoHome()
    {
        Application.LoadLevel("main_menu");
    }
    public void AddtoNumber(float value)
    {
        initialNumber = currentNumber;
        desireNumber += value;
    }
    public void Update()
    {
        if (currentNumber != desireNumber)
        {

            if (initialNumber < desireNumber)
            {
                // The step grows with the gap. With animation 50.5, a target of 1 from 0 and a
                // 0.02 s frame, the step is 1.01, so the count is clamped to 1 in one frame.
                currentNumber += animation * Time.deltaTime * (desireNumber - initialNumber);
                if (currentNumber >= desireNumber)
                {
                    currentNumber = desireNumber;

                }
            }
            else {
                currentNumber -= animation * Time.deltaTime * (initialNumber - desireNumber);
                if (currentNumber <= desireNumber)
                {
                    currentNumber = desireNumber;

                }
            }

            numberText.text = currentNumber.ToString("0");
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape leads to free_final in this scene, not to main_menu.
            Application.LoadLevel("free_final");
        }
    }

}
