/*
 * Runs a multi-question unscramble quiz for one level from a local SQLite database. Start copies
 * the bundled database into persistent storage if needed and resets the session score. It then
 * calls readers, which loads every row for the level and shows the first scrambled answer. Each
 * letter becomes a button; clicks build answertext. submitQuestion records and scores the attempt,
 * and DestroyAll advances to the next row until the last one, then leaves for the OfflineMCQ
 * scene. MinCount indexes the current row, and CountScrabble holds the last valid index.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Mono.Data.Sqlite; 
using System.Data;
using System.IO;
using UnityEngine.UI;

public class FillIntheBlankCustom2 : MonoBehaviour {

	public GameObject buttonPrefab;
	public  GameObject buttonHint;
	public  GameObject PanelSuccess;
	public  GameObject PanelFailed;
	public  GameObject Label;
	public  GameObject HintAvail;
	public  GameObject HintLabel;
	public  Transform ParentPanel;
	public GameObject LoadingPanel;

	public  Text Vail;

	public  string text;
	public string hint;
	public string answertext;


	public Transform AParentPanel;

	string conn;
	string sqlQuery; 
	IDbConnection dbconn; 
	IDbCommand dbcmd;

	float desireNumber;
	float initialNumber;
	float currentNumber;
	/// <summary>
	/// Set by readers to the row count minus one, so it is the index of the last question rather
	/// than a count.
	/// </summary>
	int CountScrabble=0;
	/// <summary>
	/// Index into Words, Answers and Hints of the question now on screen.
	/// </summary>
	int MinCount=0;
	string viewScrambleUrl="http://quizserver.example/mobile/getScramblequiz.php?";

	List<string> Words = new List<string>();
	List<string> Answers = new List<string>();
	List<string> Hints = new List<string>();

	int score=1;

	// Use this for initialization
	void Start () {

		string DBName = "code2learndb.db";
		
		string filepath = Application.persistentDataPath + "/" + DBName;
		
		// The database is read from persistentDataPath, so on first run it is copied out of the
		// packaged assets with a blocking busy-wait on the WWW download.
		if(!File.Exists(filepath))
		{
			Debug.LogWarning("File \"" + filepath + "\" does not exist. Attempting to create from \"" + Application.dataPath + "!/assets/" + DBName);
			
			WWW loadDb = new WWW("jar:file://" + Application.dataPath + "!/assets/" + DBName);
			while(!loadDb.isDone) { }
			if (loadDb.error != null) {
				Debug.LogWarning(loadDb.error);
				return;
			}
			// then save to Application.persistentDataPath
			File.WriteAllBytes(filepath, loadDb.bytes);
		}

		//open db connection
		conn = "URI=file:" + filepath;

		// Resets the per-session score before any question is answered, because submitQuestion
		// adds to this value.
		PlayerPrefs.SetInt ("ScoreOffline",0);
		Debug.Log (PlayerPrefs.GetInt ("WeLevel"));
		// Survival mode reads its level from SurLevel and every other mode uses WeLevel; either
		// number is passed as text and parsed again in readers.
		if (PlayerPrefs.GetString ("Difficulty") == "Survival") {
			readers(PlayerPrefs.GetInt ("SurLevel").ToString ());
		} else {
			readers(PlayerPrefs.GetInt ("WeLevel").ToString ());
		}
	}
	/// <summary>
	/// Runs a statement through ExecuteReader and closes the reader without reading any rows.
	/// </summary>
	void execute(string query)
	{
		using (dbconn = new SqliteConnection(conn)) {
			dbconn.Open(); //Open connection to the database.
			
			dbcmd = dbconn.CreateCommand(); // Create SQL command
			
			// Set the passed query as the SQL command.
			dbcmd.CommandText = query;
			
			// Execute quert with no return value.
			IDataReader reader = dbcmd.ExecuteReader();

			//close db connection
			reader.Close();
			reader = null;
			dbcmd.Dispose();
			dbcmd = null;
			dbconn.Close();
			dbconn = null;
		}
	}

	/// <summary>
	/// Loads all qscram rows whose level matches id, then displays question MinCount. The level is
	/// bound as an int when id parses, otherwise as the raw string. Column 1 fills both Words and
	/// Answers, and column 2 fills Hints. At least one row is needed, since Answers[MinCount] is
	/// read right after the loop.
	/// </summary>
	void readers(string id){
		//creating new db connection
		using (dbconn = new SqliteConnection(conn)) {
			dbconn.Open(); //Open connection to the database.
			dbcmd = dbconn.CreateCommand(); // Create SQL command
			sqlQuery = "SELECT * FROM qscram where level = @level";
			dbcmd.CommandText = sqlQuery;
			IDbDataParameter levelParam = dbcmd.CreateParameter();
			levelParam.ParameterName = "@level";
			int level;
			levelParam.Value = int.TryParse(id, out level) ? (object)level : id;
			dbcmd.Parameters.Add(levelParam);
			//Execute reader and close connection 
			IDataReader reader = dbcmd.ExecuteReader();
			while(reader.Read())
			{
				//text =  answer
				Words.Add(reader.GetString(1));
				Debug.Log(reader.GetString(1));
				//answer
				Answers.Add(reader.GetString(1));
				//question
				Hints.Add(reader.GetString(2));
				CountScrabble=CountScrabble +1;
			}
			// With 3 rows the loop leaves CountScrabble at 3, and this makes it 2, the last index
			// DestroyAll may advance to.
			CountScrabble = CountScrabble - 1;
			//close db connection
			reader.Close();
			reader = null;
			dbcmd.Dispose();
			dbcmd = null;
			dbconn.Close();
			dbconn = null;
		}
		//just for displaying var text and hint
		text = Answers[MinCount].ToUpper();
		hint = Hints[MinCount];
		HintLabel.GetComponent<Text> ().text = hint;
		Debug.Log (hint);
		getQuestion (ScrambleWord(Words[MinCount].ToUpper()));

	}

	/// <summary>
	/// Clears the typed answer and all letter buttons, then loads the next question. With
	/// CountScrabble 2, MinCount goes 0→1→2; when it is called at 2, the quiz scene is left
	/// instead.
	/// </summary>
	public void DestroyAll(){
		Debug.Log (MinCount);
		if (MinCount < CountScrabble) {
			Label.GetComponent<Text> ().text = string.Empty;
			answertext = string.Empty;
			int children = ParentPanel.transform.childCount;
			// Children are destroyed from the last index down, so the loop never depends on
			// indices shifting while it runs.
			for (int i = children - 1; i >= 0; --i) {
				Destroy (ParentPanel.transform.GetChild (i).gameObject);
			}
			MinCount = MinCount + 1;
			text = Answers[MinCount].ToUpper();
			hint = Hints[MinCount];
			HintLabel.GetComponent<Text> ().text = hint;
			getQuestion (ScrambleWord(Words[MinCount].ToUpper()));
		} else {
			Application.LoadLevel("OfflineMCQ");
			Debug.Log("Youre Score"+ PlayerPrefs.GetInt ("ScoreOffline"));
		}
	}

	public void NextQuiz(){
	}
	/// <summary>
	/// Builds a random permutation by repeatedly taking a random remaining letter and removing it.
	/// For "CAT", picking index 1 gives 'A' and leaves "CT", and so on until the word is empty. The
	/// result has the same length and letters.
	/// </summary>
	public string ScrambleWord(string word)
	{
		char[] letters = new char[word.Length];
		int i = 0;
		while(word.Length > 0)
		{
			// The int overload of Random.Range excludes its upper bound, so the index is always
			// within the remaining word.
			int RandomLetter = UnityEngine.Random.Range(0, word.Length);
			letters[i] = word[RandomLetter];
			word = word.Substring(0, RandomLetter) + word.Substring(RandomLetter + 1);
			i++;
		}
		return new string(letters);
	}

	/// <summary>
	/// Ignores a blank answer. Otherwise it appends the expected and the typed answer as new lines
	/// to the freeAnswer and freeAnswer2 logs. A match adds 10 to ScoreOffline and to the Survival
	/// or FreeMode total. Right or wrong, it moves on through DestroyAll.
	/// </summary>
	public void submitQuestion(){
		if (Label.GetComponent <Text> ().text == string.Empty) {
			return;
		}else {
			string sampleAnswers = PlayerPrefs.GetString("freeAnswer"); 
			string sampleAnswers2 = sampleAnswers + "\n" + text;

			string yourAnswers = PlayerPrefs.GetString("freeAnswer2"); 
			string yourAnswers2 = yourAnswers + "\n" + answertext;

			PlayerPrefs.SetString ("freeAnswer",sampleAnswers2);
			PlayerPrefs.SetString ("freeAnswer2",yourAnswers2);

			if (answertext == text ) {
				int score = PlayerPrefs.GetInt ("ScoreOffline");
				score = score +10;
				PlayerPrefs.SetInt ("ScoreOffline",score);
				if (PlayerPrefs.GetString ("Difficulty") == "Survival") {
					int score2 = PlayerPrefs.GetInt ("Survival");
					score2 = score2 +10;
					PlayerPrefs.SetInt ("Survival", score2);
				} else {
					int score2 = PlayerPrefs.GetInt ("FreeMode");
					score2 = score2 +10;
					PlayerPrefs.SetInt ("FreeMode", score2);
				}
				//destroy all child
				DestroyAll();
			} else {
				//destroy all child
				DestroyAll();
			}
		}

	}
	/// <summary>
	/// Creates one button per letter, named by its position "0", "1", …, so that OnButtonClick and
	/// reset can find it again by name.
	/// </summary>
	public void getQuestion(string a){
		buttonHint.GetComponent<Button> ().interactable = true;

		for (int i=0 ; i <a.Length; i++) {
			GameObject go = Instantiate(buttonPrefab) as GameObject;
			go.transform.SetParent (ParentPanel);
			go.name = Convert.ToString(i);
			go.GetComponentInChildren<Text>().text = Convert.ToString(a[i]);
			// go is declared inside the loop, so each listener captures its own button and reports
			// that button's name and letter.
			go.GetComponent<Button>().onClick.AddListener(() => { this.OnButtonClick(go.name, go.GetComponentInChildren<Text>().text); });
			Debug.Log(Convert.ToString(a[i]));
		}
	}
	/// <summary>
	/// Appends the clicked letter to answertext and disables that button so a letter can be used
	/// only once per attempt. The button is found by its index name with GameObject.Find.
	/// </summary>
	public void OnButtonClick(string Name,string ID){
		GameObject clicked = GameObject.Find (Name);
		answertext  = answertext + ID;
		clicked.GetComponent<Button> ().interactable = false;
		Label.GetComponent<Text> ().text = answertext;
	}

	void Update(){
		if(Input.GetKeyDown (KeyCode.Escape)){
			Application.LoadLevel("main_menu");
		}
	}

	/// <summary>
	/// Re-enables buttons "0" to text.Length-1, which are the current buttons because a scrambled
	/// word has the answer's length, and clears the typed answer.
	/// </summary>
	public void reset () {
		answertext = string.Empty;
		for (int i=0 ; i <text.Length; i++) {
			GameObject clicked = GameObject.Find(Convert.ToString(i));
			clicked.GetComponent<Button>().interactable = true;
		}
		Label.GetComponent <Text> ().text = answertext;

	}
	public void hintText() {
	}
}
