using UnityEngine;
using System.Collections.Generic;
using System.Data;
using Mono.Data.Sqlite;
using System.IO;
using SimpleJSON;
using UnityEngine.UI;

/// <summary>
/// Offline quiz. It reads questions for the current level from a bundled SQLite file and adds 10
/// points per correct answer to ScoreOffline and to the Survival or FreeMode total.
/// </summary>
public class QuestionMaker2 : MonoBehaviour {
    public GameObject buttonA;
    public GameObject buttonB;
    public GameObject buttonC;
    public GameObject buttonD;
    public GameObject Label;
    string conn;
    string sqlQuery;
    IDbConnection dbconn;
    IDbCommand dbcmd;
    public GameObject LoadingPanel;
    public GameObject NextPanel;

    float desireNumber = 0.0f;
    float initialNumber = 0.0f;
    float currentNumber = 0.0f;
    int CountScrabble = 0;
    int MinCount = 0;
    string viewMcqUrl = "http://quizmirror.example/mobile/getMcq.php?";
    List<string> question = new List<string>();
    List<string> choicesA = new List<string>();
    List<string> choicesB = new List<string>();
    List<string> choicesC = new List<string>();
    List<string> choicesD = new List<string>();
    List<string> Answer = new List<string>();
    int score = 100;
    public string answertext;

    void Start()
    {
        string filename = "code2learndb.db";
        string filepath = Application.persistentDataPath + "/" + filename;
        // SQLite needs a real file path. On first run, the copy packaged inside the app is read
        // through the jar: URL and written to persistentDataPath once.
        if (!File.Exists(filepath))
        {
            Debug.LogWarning("File \"" + filepath + "\" does not exist. Attempting to create from \"" + Application.dataPath + "!/assets/" + filename);
            WWW loadDB = new WWW("jar:file://" + Application.dataPath + "!/assets/" + filename);
            // Spins until the read completes, so Start blocks the frame for the whole copy.
            while (!loadDB.isDone) { }
            if (loadDB.error != null)
            {
                Debug.LogWarning(loadDB.error);
                // On a failed copy readers never runs, so the lists stay empty and the labels keep
                // their scene text.
                return;
            }
            File.WriteAllBytes(filepath, loadDB.bytes);
        }
        conn = "URI=file:" + filepath;
        // Survival uses SurLevel and every other Difficulty uses WeLevel. An unset level reads as
        // 0.
        if (PlayerPrefs.GetString("Difficulty") == "Survival")
        {
            readers(PlayerPrefs.GetInt("SurLevel").ToString());
        }
        else
        {
            readers(PlayerPrefs.GetInt("WeLevel").ToString());
        }
    }


    void readers(string id)
    {
        using (dbconn = new SqliteConnection(conn))
        {
            CountScrabble = 0;
            dbconn.Open();
            dbcmd = dbconn.CreateCommand();
            // The level id is bound as a parameter rather than built into the SQL text.
            sqlQuery = "SELECT * FROM questionmcq where button_lvl = @id";
            dbcmd.CommandText = sqlQuery;
            IDbDataParameter idParam = dbcmd.CreateParameter();
            idParam.ParameterName = "@id";
            idParam.Value = id;
            dbcmd.Parameters.Add(idParam);
            IDataReader reader = dbcmd.ExecuteReader();
            while (reader.Read())
            {
                // Relies on the column order of SELECT *: 1 to 5 hold the question and choices, 7
                // holds the answer, and 6 is not read.
                question.Add(reader.GetString(1));
                choicesA.Add(reader.GetString(2));
                choicesB.Add(reader.GetString(3));
                choicesC.Add(reader.GetString(4));
                choicesD.Add(reader.GetString(5));
                Answer.Add(reader.GetString(7));
                CountScrabble = CountScrabble + 1;
            }
            // Turns the row count into the last index. Zero rows gives -1, which sends the player
            // to OfflineFill below.
            CountScrabble = CountScrabble - 1;
            // clean up
            reader.Close();
            reader = null;
            dbcmd.Dispose();
            dbcmd = null;
            dbconn.Close();
            dbconn = null;
        }
        // MinCount is still 0 here, so this fails only when no rows matched the level.
        if ((MinCount <= (CountScrabble)))
        {

        }
        else {
            Application.LoadLevel("OfflineFill");
            Debug.Log("Youre Score" + PlayerPrefs.GetInt("ScoreOffline"));
            return;
        }
        Label.GetComponent<Text>().text = question[MinCount].ToUpper();
        buttonA.GetComponentInChildren<Text>().text = choicesA[MinCount].ToUpper();
        buttonB.GetComponentInChildren<Text>().text = choicesB[MinCount].ToUpper();
        buttonC.GetComponentInChildren<Text>().text = choicesC[MinCount].ToUpper();
        buttonD.GetComponentInChildren<Text>().text = choicesD[MinCount].ToUpper();
        answertext = Answer[MinCount].ToUpper();
    }

    public void DestroyAll(string chosenAnswer)
    {
        // Appends the correct letter and the chosen letter to two PlayerPrefs strings, one line
        // per answered question and kept in step. After two questions they read e.g. "\nA\nC" and
        // "\nA\nB".
        string freeAnswer = PlayerPrefs.GetString("freeAnswer");
        string freeAnswer2 = freeAnswer + "\n" + answertext;
        PlayerPrefs.SetString("freeAnswer", freeAnswer2);
        string chosenAnswers = PlayerPrefs.GetString("freeAnswer2");
        string chosenAnswers2 = chosenAnswers + "\n" + chosenAnswer;
        PlayerPrefs.SetString("freeAnswer2", chosenAnswers2);
        if ((MinCount < (CountScrabble)))
        {

            Label.GetComponent<Text>().text = string.Empty;
            MinCount += 1;
            Label.GetComponent<Text>().text = question[MinCount].ToUpper();
            buttonA.GetComponentInChildren<Text>().text = choicesA[MinCount].ToUpper();
            buttonB.GetComponentInChildren<Text>().text = choicesB[MinCount].ToUpper();
            buttonC.GetComponentInChildren<Text>().text = choicesC[MinCount].ToUpper();
            buttonD.GetComponentInChildren<Text>().text = choicesD[MinCount].ToUpper();
            answertext = Answer[MinCount].ToUpper();
        }
        else {
            Application.LoadLevel("OfflineFill");
            Debug.Log("Youre Score" + PlayerPrefs.GetInt("ScoreOffline"));
        }
    }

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
        // Exact match, so only a single-letter answer can score here. DestroyAll runs either way,
        // so every pick advances to the next question.
        if (answertext == "A")
        {
            int scoreupdate = PlayerPrefs.GetInt("ScoreOffline");
            scoreupdate = scoreupdate + 10;
            if (PlayerPrefs.GetString("Difficulty") == "Survival")
            {
                int saveScore = PlayerPrefs.GetInt("Survival");
                saveScore = saveScore + 10;
                PlayerPrefs.SetInt("Survival", saveScore);
            }
            else
            {
                int saveScore = PlayerPrefs.GetInt("FreeMode");
                saveScore = saveScore + 10;
                PlayerPrefs.SetInt("FreeMode", saveScore);
            }
            PlayerPrefs.SetInt("ScoreOffline", scoreupdate);
            DestroyAll("A");
        }
        else {
            DestroyAll("A");
        }
        
    }
    public void ChoiceB()
    {
        if (answertext == "B")
        {
            int scoreupdate = PlayerPrefs.GetInt("ScoreOffline");
            scoreupdate = scoreupdate + 10;
            if (PlayerPrefs.GetString("Difficulty") == "Survival")
            {
                int saveScore = PlayerPrefs.GetInt("Survival");
                saveScore = saveScore + 10;
                PlayerPrefs.SetInt("Survival", saveScore);
            }
            else
            {
                int saveScore = PlayerPrefs.GetInt("FreeMode");
                saveScore = saveScore + 10;
                PlayerPrefs.SetInt("FreeMode", saveScore);
            }
            PlayerPrefs.SetInt("ScoreOffline", scoreupdate);
            DestroyAll("B");
        }
        else {
            DestroyAll("B");
        }
    }
    public void ChoiceC()
    {
        if (answertext == "C")
        {
            int scoreupdate = PlayerPrefs.GetInt("ScoreOffline");
            scoreupdate = scoreupdate + 10;
            if (PlayerPrefs.GetString("Difficulty") == "Survival")
            {
                int saveScore = PlayerPrefs.GetInt("Survival");
                saveScore = saveScore + 10;
                PlayerPrefs.SetInt("Survival", saveScore);
            }
            else
            {
                int saveScore = PlayerPrefs.GetInt("FreeMode");
                saveScore = saveScore + 10;
                PlayerPrefs.SetInt("FreeMode", saveScore);
            }
            PlayerPrefs.SetInt("ScoreOffline", scoreupdate);
            DestroyAll("C");
        }
        else {
            DestroyAll("C");
        }

    }

    // Update is called once per frame
    void Update()
    {
        // Returns to the current mode's final scene without recording the question on screen.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            if (PlayerPrefs.GetString("Difficulty") == "Survival")
            {
                Application.LoadLevel("sur_final");
            }
            else
            {
                Application.LoadLevel("free_final");
            }
               
        }
    }

    public void ChoiceD()
    {
        if (answertext == "D")
        {
            int scoreupdate = PlayerPrefs.GetInt("ScoreOffline");
            scoreupdate = scoreupdate + 10;
            if (PlayerPrefs.GetString("Difficulty") == "Survival")
            {
                int saveScore = PlayerPrefs.GetInt("Survival");
                saveScore = saveScore + 10;
                PlayerPrefs.SetInt("Survival", saveScore);
            }
            else
            {
                int saveScore = PlayerPrefs.GetInt("FreeMode");
                saveScore = saveScore + 10;
                PlayerPrefs.SetInt("FreeMode", saveScore);
            }
            PlayerPrefs.SetInt("ScoreOffline", scoreupdate);
            DestroyAll("D");
        }
        else {
            DestroyAll("D");
        }
    }
}
