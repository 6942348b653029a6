/*
 * Shows one scrambled word chosen by the WeLevel value and scores it in Survival mode. Start reads
 * the word and hint by scramble_ID, uppercases the word and builds letter buttons. Clicks build
 * answertext in the label. A correct submit raises WeLevel, adds the remaining score to
 * JavaAbility and returns one hint. It also sets desireNumber, which Update animates onto
 * numberText. Each hint spent costs 100 of the 200 points.
 */
using UnityEngine;
using System;
using Mono.Data.Sqlite; 
using System.Data;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FillIntheBlankSurvival : MonoBehaviour {

	public GameObject buttonPrefab;
	public  GameObject buttonHint;
	public  GameObject PanelSuccess;
	public  GameObject PanelFailed;
	public  GameObject Label;
	public  GameObject HintAvail;
	public  GameObject HintLabel;

	public  Transform ParentPanel;

	public  string text;
	public Transform AParentPanel;
	public string hint;
	public string answertext;
	string conn;
	string sqlQuery; 
	IDbConnection dbconn; 
	IDbCommand dbcmd;

	public Text numberText;
	
	
	
	float desireNumber;
	float initialNumber;
	float currentNumber;
	
	
	public float animation = 50.5f;

	/// <summary>
	/// Points awarded for a correct answer; ViewHint lowers it by 100 per hint used.
	/// </summary>
	int score=200;

	// Use this for initialization
	void Start () {

		conn = "URI=file:" + Application.dataPath + "/Plugins/code2learndb.db"; 
		readers(""+PlayerPrefs.GetInt ("WeLevel"));
		
		HintAvail.GetComponent<Text> ().text = "x "+PlayerPrefs.GetInt ("Hint");
		HintLabel.GetComponent<Text> ().text = hint;
		// The word is uppercased before scrambling so it matches the label text that
		// submitQuestion compares against.
		text = text.ToUpper ();
		getQuestion (ScrambleWord (text));
		
	}
	/// <summary>
	/// Spends one stored hint and 100 points, then disables the hint button so a single press costs
	/// only once until getQuestion re-enables it.
	/// </summary>
	void ViewHint(){
		int hints = PlayerPrefs.GetInt ("Hint");
		hints -= 1;
		score -= 100;

		PlayerPrefs.SetInt ("Hint",hints);
		HintAvail.GetComponent<Text> ().text = "x "+ PlayerPrefs.GetInt ("Hint");
		buttonHint.GetComponent<Button>().interactable = false;
	}
	public string ScrambleWord(string word)
	{
		char[] letters = new char[word.Length];
		int i = 0;
		while(word.Length > 0)
		{
			int RandomLetter = UnityEngine.Random.Range(0, word.Length);
			letters[i] = word[RandomLetter];
			word = word.Substring(0, RandomLetter) + word.Substring(RandomLetter + 1);
			i++;
		}
		return new string(letters);
	}

	public void submitQuestion(){
		if (Label.GetComponent <Text> ().text == string.Empty) {
			return;
		}else {
			// Compares the label, which mirrors answertext, with the uppercased word.
			if (Label.GetComponent <Text> ().text == text) {

				PanelSuccess.SetActive (true);
				PanelFailed.SetActive (false);

				int level = PlayerPrefs.GetInt ("WeLevel");
				level += 1;	

				int javaAbility = PlayerPrefs.GetInt ("JavaAbility");
				javaAbility += score;

				int hints = PlayerPrefs.GetInt ("Hint");
				hints += 1;		
				PlayerPrefs.SetInt ("Hint",hints);
				PlayerPrefs.SetInt ("JavaAbility",javaAbility);

				PlayerPrefs.SetInt ("WeLevel",level);

				// currentNumber starts at 0, so Update counts numberText up from 0 to the points
				// earned.
				desireNumber = score;
			} else {
				PanelSuccess.SetActive (false);
				PanelFailed.SetActive (true);
			}
		}

	}
	public void getQuestion(string a){
		buttonHint.GetComponent<Button> ().interactable = true;

		for (int i=0 ; i <a.Length; i++) {
			GameObject go = Instantiate(buttonPrefab) as GameObject;
			go.transform.SetParent (ParentPanel);
			go.name = Convert.ToString(i);
			go.GetComponentInChildren<Text>().text = Convert.ToString(a[i]);
			go.GetComponent<Button>().onClick.AddListener(() => { this.OnButtonClick(go.name, go.GetComponentInChildren<Text>().text); });
			Debug.Log(Convert.ToString(a[i]));
		}
	}
	public void OnButtonClick(string Name,string ID){
		GameObject clicked = GameObject.Find (Name);
		answertext  = answertext + ID;
		clicked.GetComponent<Button> ().interactable = false;
		Label.GetComponent<Text> ().text = answertext;
	}
	
	public void reset () {
		answertext = string.Empty;
		for (int i=0 ; i <text.Length; i++) {
			GameObject clicked = GameObject.Find(Convert.ToString(i));
			clicked.GetComponent<Button>().interactable = true;
		}
		Label.GetComponent <Text> ().text = answertext;
	}
	public void hintText() {
		if (PlayerPrefs.GetInt ("Hint") > 0) {
			ViewHint ();
			HintLabel.GetComponent<Text> ().text = hint;
		}
	}
	/// <summary>
	/// If several rows share the id, the last one read wins for text and hint; with no rows both
	/// keep their previous values.
	/// </summary>
	void readers(string id){
		//creating new db connection
		using (dbconn = new SqliteConnection(conn)) {
			dbconn.Open(); //Open connection to the database.
			
			dbcmd = dbconn.CreateCommand(); // Create SQL command
			sqlQuery = "SELECT * FROM qscram where scramble_ID = @id";
			dbcmd.CommandText = sqlQuery;
			IDbDataParameter idParam = dbcmd.CreateParameter();
			idParam.ParameterName = "@id";
			int scrambleId;
			idParam.Value = int.TryParse(id, out scrambleId) ? (object)scrambleId : id;
			dbcmd.Parameters.Add(idParam);
			//Execute reader and close connection 
			IDataReader reader = dbcmd.ExecuteReader();
			
			while(reader.Read())
			{
				text =  reader.GetString(1);
				hint = reader.GetString(2);
			}
			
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
	/// Records the current display as the animation start, so the step size is proportional to the
	/// gap at the moment the target was set.
	/// </summary>
	public void SetNumber(float value)
	{
		initialNumber = currentNumber;
		desireNumber = value;
	}
	public void BacktoHome(){
		Application.LoadLevel("main_menu");
	}
	public void AddtoNumber(float value)
	{
		initialNumber = currentNumber;
		desireNumber += value;
	}
	/// <summary>
	/// Moves currentNumber toward desireNumber by animation × deltaTime × gap each frame and clamps
	/// at the target. With gap 200 and deltaTime 0.02, one step is 50.5 × 0.02 × 200 = 202, so it
	/// lands on 200 in a single frame.
	/// </summary>
	public void Update(){
		if (currentNumber != desireNumber)
		{
			if (initialNumber < desireNumber)
			{
				currentNumber += animation * Time.deltaTime*(desireNumber-initialNumber);
				
				if (currentNumber >= desireNumber)
				{
					currentNumber = desireNumber;
				}
			}
			else
			{
				currentNumber -= animation *Time.deltaTime*(initialNumber-desireNumber);
				if (currentNumber <= desireNumber)
				{
					currentNumber = desireNumber;
				}
			}
			
			numberText.text = currentNumber.ToString("0");
		}
		// Escape leaves for the sur_final scene rather than the main menu.
		if(Input.GetKeyDown (KeyCode.Escape)){
			Application.LoadLevel("sur_final");
		}
	}
	
}
