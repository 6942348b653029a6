/*
 * Runs an offline fill-in-the-blank question from a local SQLite database. Start makes sure the
 * database file exists in persistent storage, copying it from the packaged assets when it is
 * absent, and then readers loads every row for the current level into parallel lists and shows the
 * first one. submitQuestion appends the expected and the typed answers to PlayerPrefs history
 * strings, grades the fields in a chain and adds a flat 10 points when at least one field is
 * right. It then calls DestroyAll, which shows the NextPanel. Nothing here changes MinCount, so
 * only the row at index 0 is ever shown and graded.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;



public class FillMaker2 : MonoBehaviour {
	/// <summary>
	/// input1 to input10 are the answer fields, shown up to the row's field count. Label holds the
	/// question, and NextPanel ends the round.
	/// </summary>
	public GameObject input1,input2,input3,input4,input5,input6,input7,input8,input9,input10,Label,LoadingPanel,NextPanel;

	private float desireNumber;
	private float initialNumber;
	private float currentNumber;

	//store saveAnswer
	public string saveAnswer2;
	/// <summary>
	/// saveAnswer2 gathers the expected answers and saveAnswer1 the typed ones, each entry starting
	/// with a newline; only Start resets them to empty.
	/// </summary>
	public string saveAnswer1;


	/// <summary>
	/// Number of rows read minus one, i.e. the last valid index; 0 rows give -1.
	/// </summary>
	private int CountScrabble;
	/// <summary>
	/// Index of the row shown and graded; it stays 0.
	/// </summary>
	private int MinCount;
	public string answertext;
	/// <summary>
	/// conn is the SQLite connection string built in Start, and readers needs it already set.
	/// </summary>
	private string conn, sqlQuery;
	
	
	/// <summary>
	/// The connection and command exist only while readers runs and are set to null afterwards.
	/// </summary>
	IDbConnection dbconn;
	IDbCommand dbcmd;
	
	private string viewFillCodeUrl = "http://quizmirror.example/mobile/getFillCode.php?";
	private List<string> question = new List<string>();
	private List<string> choices1 = new List<string>();
	private List<string> choices2 = new List<string>();
	private List<string> choices3 = new List<string>();
	private List<string> choices4 = new List<string>();
	private List<string> choices5 = new List<string>();
	private List<string> choices6 = new List<string>();
	private List<string> choices7 = new List<string>();
	private List<string> choices8 = new List<string>();
	private List<string> choices9 = new List<string>();
	private List<string> choices10 = new List<string>();
	/// <summary>
	/// Per row, the number of answer fields to show.
	/// </summary>
	private List<int> q_codeitem = new List<int>();


	private int score =100;

	// Use this for initialization
	void Start () {
		// Clears the answer histories for this scene before anything is appended.
		saveAnswer2 = string.Empty;
		saveAnswer1 = string.Empty;
		string filename="code2learndb.db";
		// Application.persistentDataPath is writable, so the database is opened from there rather
		// than from the packaged assets.
		string filepath=Application.persistentDataPath+"/"+filename;
		
		
		// The copy happens only when the file is missing; an existing file is used as it is.
		if(!File.Exists(filepath))
		{
			Debug.LogWarning("File \"" + filepath + "\" does not exist. Attempting to create from \"" +Application.dataPath+"!/assets/"+filename);
			
			// if it doesn't ->
			// open StreamingAssets directory and load the db from ->
			WWW loadDb = new WWW("jar:file://" + Application.dataPath + "!/assets/"+filename);  // this is the path to your StreamingAssets in android
			// then save to Application.persistentDataPath
			while (!loadDb.isDone) {}
			// The empty loop above blocks the main thread until the read finishes. On failure
			// Start returns before conn is set and readers is never called, so no question
			// appears.
			if(loadDb.error != null){
				Debug.LogWarning(loadDb.error);
				return;
			}
			// Writing the packaged bytes means later runs find the file and skip the copy.
			File.WriteAllBytes(filepath, loadDb.bytes);

		}
		// Mono.Data.Sqlite connection string pointing at the persistent copy.
		conn = "URI=file:" + filepath;
		// The level comes from SurLevel in Survival mode and from WeLevel in any other mode, and
		// is passed as text. GetInt returns 0 for a missing key.
		if(PlayerPrefs.GetString("Difficulty")=="Survival"){
			readers(""+PlayerPrefs.GetInt("SurLevel"));
		}else{
			readers(""+PlayerPrefs.GetInt("WeLevel"));
		}
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)){
			// Escape returns to the mode's final scene: sur_final in Survival and free_final
			// otherwise.
			if(PlayerPrefs.GetString("Difficulty")=="Survival"){
				Application.LoadLevel("sur_final");
			}else{
				Application.LoadLevel("free_final");
			}
		}
	}

	//function to get data from the local database
	private void readers(string id){
		// Loads every row of qfillcode whose button_lvl equals id and shows the first one. The
		// value goes in through a named parameter, not through string concatenation.
		using(dbconn=new SqliteConnection(conn))
		{
			dbconn.Open();
			dbcmd=dbconn.CreateCommand();
			sqlQuery = "SELECT * FROM qfillcode where button_lvl =@id";
			dbcmd.CommandText=sqlQuery;
			IDbDataParameter idParam = dbcmd.CreateParameter();
			idParam.ParameterName = "@id";
			idParam.Value = id;
			dbcmd.Parameters.Add(idParam);
			// Column 0 is not read. Column 1 holds the question, columns 2 to 11 the answer
			// strings for fields 1 to 10, and column 12 the field count.
			IDataReader reader=dbcmd.ExecuteReader();
			while(reader.Read())
			{
				CountScrabble = CountScrabble+1 ;
				question.Add(reader.GetString(1));
				
				choices1.Add(reader.GetString(2));
				choices2.Add(reader.GetString(3));
				choices3.Add(reader.GetString(4));
				choices4.Add(reader.GetString(5));
				choices5.Add(reader.GetString(6));
				choices6.Add(reader.GetString(7));
				choices7.Add(reader.GetString(8));
				choices8.Add(reader.GetString(9));
				choices9.Add(reader.GetString(10));
				choices10.Add(reader.GetString(11));
				q_codeitem.Add(reader.GetInt32(12));

			}
			// Turns the row count into the last index, e.g. 3 rows give 2.
			CountScrabble = CountScrabble-1 ;
			// Reader and command are closed explicitly; the using block also disposes the
			// connection when it ends.
			reader.Close();
			reader=null;
			dbcmd.Dispose();
			dbcmd=null;
			dbconn.Close();
			dbconn=null;
		}
		// Reads index 0, so the level needs at least one row.
		Label.GetComponent<Text>().text = question[MinCount];


		
		//allocate inputfield quantity
		if(q_codeitem[MinCount]>=5){
			input5.SetActive(true);
		}
		else{
			input5.SetActive(false);
		}

		if(q_codeitem[MinCount]>=4){
			input4.SetActive(true);
		}
		else{
			input4.SetActive(false);
		}

		if(q_codeitem[MinCount]>=3){
			input3.SetActive(true);
		}
		else{
			input3.SetActive(false);
		}
		if(q_codeitem[MinCount]>=2){
			input2.SetActive(true);
		}
		else{
			input2.SetActive(false);
		}
		if(q_codeitem[MinCount]>=1){
			input1.SetActive(true);
		}
		else{
			input1.SetActive(false);
		}

		if(q_codeitem[MinCount]>=6){
			input6.SetActive(true);
		}
		else{
			input6.SetActive(false);
		}
		if(q_codeitem[MinCount]>=7){
			input7.SetActive(true);
		}
		else{
			input7.SetActive(false);
		}
		if(q_codeitem[MinCount]>=8){
			input8.SetActive(true);
		}
		else{
			input8.SetActive(false);
		}

		if(q_codeitem[MinCount]>=9){
			input9.SetActive(true);
		}
		else{
			input9.SetActive(false);
		}
		if(q_codeitem[MinCount]>=10){
			input10.SetActive(true);
		}
		else{
			input10.SetActive(false);
		}		
	}



	public void DestroyAll(){
		// Shows NextPanel after any submit, whatever the result, and logs the offline total.
		NextPanel.SetActive(true);
		Debug.Log("Youre Score" + PlayerPrefs.GetInt("ScoreOffline"));
	}

	public void NextQuiz(){
		Application.LoadLevel("Result2");
	}

	//function to scramble the letters of a word
	public string ScrambleWord(string word){
		// Same scrambling as above: it takes random letters out of the remaining string until none
		// is left, so the output is a permutation of the input.
		char[] wordLetters = new char[word.Length]; // a char array letter 
		int letter = 0;
		while(word.Length > 0) {
			int positionOfLetter = UnityEngine.Random.Range (0, word.Length);
			wordLetters[letter] = word[positionOfLetter];
			word = word.Substring(0, positionOfLetter) + word.Substring(positionOfLetter + 1);
			letter++;
		}
		return new string(wordLetters);
	}

	/// <summary>
	/// Reads the previous "freeAnswer" and "freeAnswer2" histories first and writes them back at
	/// the end with this item's entries appended. Between those steps it grades the fields and
	/// updates the scores, and then DestroyAll ends the round.
	/// </summary>
	public void submitQuestion(){

		string saveLessons = PlayerPrefs.GetString("freeAnswer");
		string saveLessons2 = PlayerPrefs.GetString("freeAnswer2");

		// All ten expected answer strings are added, even for hidden fields, as ten
		// newline-prefixed entries: "\nA1" through "\nA10".
		saveAnswer2 = saveAnswer2+"\n"+choices1[MinCount];
		saveAnswer2 = saveAnswer2+"\n"+choices2[MinCount];
		saveAnswer2 = saveAnswer2+"\n"+choices3[MinCount];
		saveAnswer2 = saveAnswer2+"\n"+choices4[MinCount];
		saveAnswer2 = saveAnswer2+"\n"+choices5[MinCount];
		saveAnswer2 = saveAnswer2+"\n"+choices6[MinCount];
		saveAnswer2 = saveAnswer2+"\n"+choices7[MinCount];
		saveAnswer2 = saveAnswer2+"\n"+choices8[MinCount];
		saveAnswer2 = saveAnswer2+"\n"+choices9[MinCount];
		saveAnswer2 = saveAnswer2+"\n"+choices10[MinCount];




		// The typed texts use the same ten-entry layout, so entry k of this block matches entry k
		// of the expected block.
		saveAnswer1 = saveAnswer1+"\n"+input1.GetComponentInChildren<Text>(true).text;
		saveAnswer1 = saveAnswer1+"\n"+input2.GetComponentInChildren<Text>(true).text;
		saveAnswer1 = saveAnswer1+"\n"+input3.GetComponentInChildren<Text>(true).text;
		saveAnswer1 = saveAnswer1+"\n"+input4.GetComponentInChildren<Text>(true).text;
		saveAnswer1 = saveAnswer1+"\n"+input5.GetComponentInChildren<Text>(true).text;
		saveAnswer1 = saveAnswer1+"\n"+input6.GetComponentInChildren<Text>(true).text;
		saveAnswer1 = saveAnswer1+"\n"+input7.GetComponentInChildren<Text>(true).text;
		saveAnswer1 = saveAnswer1+"\n"+input8.GetComponentInChildren<Text>(true).text;
		saveAnswer1 = saveAnswer1+"\n"+input9.GetComponentInChildren<Text>(true).text;
		saveAnswer1 = saveAnswer1+"\n"+input10.GetComponentInChildren<Text>(true).text;





		// counter of correct answers in a row
		int correctInRow = 0;
		// Field 1 is graded first and later fields only while the run is unbroken. Empty fields
		// are skipped, and a wrong field resets both counters to 0 and ends grading. score_act
		// always equals correctInRow.
		int score_act = 0;



			
		//checking Ans1
		if(input1.GetComponentInChildren<Text>(true).text != string.Empty){
			string tx =choices1[MinCount];
			string[] words = tx.Split(char.Parse(";"));
			bool m= false;
			for (int q  = 0;q<words.Length;q++){
				if(input1.GetComponentInChildren<Text>(true).text == words[q]){
					m=true;
				}
			}
			if(m){
				correctInRow = correctInRow+1;
				score_act = score_act+1;
			}
			else{
				score_act = 0;
				correctInRow = 0;
			}

		}		
			
		//checking Ans2
		if(input2.GetComponentInChildren<Text>(true).text != string.Empty && correctInRow>0){
			string tx =choices2[MinCount];
			string[] words = tx.Split(char.Parse(";"));
			bool m= false;
			for (int q  = 0;q<words.Length;q++){
				if(input2.GetComponentInChildren<Text>(true).text == words[q]){
					m=true;
				}
			}
			if(m){
				correctInRow = correctInRow+1;
				score_act = score_act+1;
			}
			else{
				score_act = 0;
				correctInRow = 0;
			}

		}		//checking Ans3
		if(input3.GetComponentInChildren<Text>(true).text != string.Empty && correctInRow>0){
			string tx =choices3[MinCount];
			string[] words = tx.Split(char.Parse(";"));
			bool m= false;
			for (int q  = 0;q<words.Length;q++){
				if(input3.GetComponentInChildren<Text>(true).text == words[q]){
					m=true;
				}
			}
			if(m){
				correctInRow = correctInRow+1;
				score_act = score_act+1;
			}
			else{
				score_act = 0;
				correctInRow = 0;
			}

		}		//checking Ans4
		if(input4.GetComponentInChildren<Text>(true).text != string.Empty && correctInRow>0){
			string tx =choices4[MinCount];
			string[] words = tx.Split(char.Parse(";"));
			bool m= false;
			for (int q  = 0;q<words.Length;q++){
				if(input4.GetComponentInChildren<Text>(true).text == words[q]){
					m=true;
				}
			}
			if(m){
				correctInRow = correctInRow+1;
				score_act = score_act+1;
			}
			else{
				score_act = 0;
				correctInRow = 0;
			}

		}		//checking Ans5
		if(input5.GetComponentInChildren<Text>(true).text != string.Empty && correctInRow>0){
			string tx =choices5[MinCount];
			string[] words = tx.Split(char.Parse(";"));
			bool m= false;
			for (int q  = 0;q<words.Length;q++){
				if(input5.GetComponentInChildren<Text>(true).text == words[q]){
					m=true;
				}
			}
			if(m){
				correctInRow = correctInRow+1;
				score_act = score_act+1;
			}
			else{
				score_act = 0;
				correctInRow = 0;
			}

		}
			
		//checking Ans6
		if(input6.GetComponentInChildren<Text>(true).text != string.Empty && correctInRow>0){
			string tx =choices6[MinCount];
			string[] words = tx.Split(char.Parse(";"));
			bool m= false;
			for (int q  = 0;q<words.Length;q++){
				if(input6.GetComponentInChildren<Text>(true).text == words[q]){
					m=true;
				}
			}
			if(m){
				correctInRow = correctInRow+1;
				score_act = score_act+1;
			}
			else{
				score_act = 0;
				correctInRow = 0;
			}

		}		//checking Ans7
		if(input7.GetComponentInChildren<Text>(true).text != string.Empty && correctInRow>0){
			string tx =choices7[MinCount];
			string[] words = tx.Split(char.Parse(";"));
			bool m= false;
			for (int q  = 0;q<words.Length;q++){
				if(input7.GetComponentInChildren<Text>(true).text == words[q]){
					m=true;
				}
			}
			if(m){
				correctInRow = correctInRow+1;
				score_act = score_act+1;
			}
			else{
				score_act = 0;
				correctInRow = 0;
			}

		}		//checking Ans8
		if(input8.GetComponentInChildren<Text>(true).text != string.Empty && correctInRow>0){
			string tx =choices8[MinCount];
			string[] words = tx.Split(char.Parse(";"));
			bool m= false;
			for (int q  = 0;q<words.Length;q++){
				if(input8.GetComponentInChildren<Text>(true).text == words[q]){
					m=true;
				}
			}
			if(m){
				correctInRow = correctInRow+1;
				score_act = score_act+1;
			}
			else{
				score_act = 0;
				correctInRow = 0;
			}

		}		//checking Ans9
		if(input9.GetComponentInChildren<Text>(true).text != string.Empty && correctInRow>0){
			string tx =choices9[MinCount];
			string[] words = tx.Split(char.Parse(";"));
			bool m= false;
			for (int q  = 0;q<words.Length;q++){
				if(input9.GetComponentInChildren<Text>(true).text == words[q]){
					m=true;
				}
			}
			if(m){
				correctInRow = correctInRow+1;
				score_act = score_act+1;
			}
			else{
				score_act = 0;
				correctInRow = 0;
			}

		}		//checking Ans10
		if(input10.GetComponentInChildren<Text>(true).text != string.Empty && correctInRow>0){
			string tx =choices10[MinCount];
			string[] words = tx.Split(char.Parse(";"));
			bool m= false;
			for (int q  = 0;q<words.Length;q++){
				if(input10.GetComponentInChildren<Text>(true).text == words[q]){
					m=true;
				}
			}
			if(m){
				correctInRow = correctInRow+1;
				score_act = score_act+1;
			}
			else{
				score_act = 0;
				correctInRow = 0;
			}

		}

		// A correct run of any length earns a flat 10. ScoreOffline grows by 10, and so does
		// Survival in Survival mode or FreeMode in any other mode. Example: 3 of 3 right and only
		// field 1 right both add 10.
		if(score_act!=0){
			//store score if got something
			int value = PlayerPrefs.GetInt("ScoreOffline");
			value +=10;
			if(PlayerPrefs.GetString("Difficulty")=="Survival"){
				int Survivalvalue = PlayerPrefs.GetInt("Survival");
				Survivalvalue +=(10);
				PlayerPrefs.SetInt("Survival", Survivalvalue);
			}else{
				int Freevalue = PlayerPrefs.GetInt("FreeMode");
				Freevalue +=(10);
				PlayerPrefs.SetInt("FreeMode", Freevalue);
			}
			PlayerPrefs.SetInt("ScoreOffline", value);


		}

		// The histories are saved whether or not anything was right.
		PlayerPrefs.SetString("freeAnswer", saveLessons+saveAnswer2);
		PlayerPrefs.SetString("freeAnswer2", saveLessons2+saveAnswer1);
		// Ends the round after this single item.
		DestroyAll();
		
		
	}
}
