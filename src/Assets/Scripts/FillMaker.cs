/*
 * Runs one online fill-in-the-blank quiz. Start launches the GetFillCodeActivity coroutine, which
 * downloads the items for the quiz id saved under "act_ID", stores each item's fields at the same
 * index across parallel lists and shows the first item. The player types into up to ten input
 * fields. submitQuestion grades them against the current item, adds points to PlayerPrefs counters
 * and then calls DestroyAll, which clears the fields and shows the next item or, after the last
 * one, the NextPanel. MinCount is the shared cursor into all lists and CountScrabble the last
 * valid index, so the download must finish before either public method runs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using SimpleJSON;

public class FillMaker : MonoBehaviour {
	/// <summary>
	/// input1 to input10 are the answer fields in order, and field N is active only when the
	/// current item's q_codeitem value is at least N. Label shows the question text, LoadingPanel
	/// covers the download, and NextPanel appears when no item is left.
	/// </summary>
	public GameObject input1,input2,input3,input4,input5,input6,input7,input8,input9,input10,Label,LoadingPanel,NextPanel;

	private float desireNumber;
	private float initialNumber;
	private float currentNumber;

	/// <summary>
	/// Index of the last downloaded item (item count minus one); DestroyAll advances only while
	/// MinCount is below it.
	/// </summary>
	private int CountScrabble;
	/// <summary>
	/// Index of the item on screen; it starts at 0 and only DestroyAll raises it.
	/// </summary>
	private int MinCount;
	public string answertext;
	/// <summary>
	/// Base query URL ending in "?", so GetFillCodeActivity can append "quiz_ID=" and the id as the
	/// first parameter.
	/// </summary>
	private string viewFillCodeUrl = "http://quizserver.example/mobile/getFillCode.php?";
	/// <summary>
	/// Parallel lists: entry i of question, of every choicesN, of Category and of q_codeitem all
	/// describe item i of the downloaded "scores" array. choicesN holds the accepted answers for
	/// field N as one string separated by semicolons.
	/// </summary>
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

	private List<string> Category = new List<string>();
	/// <summary>
	/// Per item, the number of answer fields to show; submitQuestion also adds this number to a
	/// category score.
	/// </summary>
	private List<int> q_codeitem = new List<int>();


	private int score =100;

	// Use this for initialization
	void Start () {
		// The quiz id comes from PlayerPrefs "act_ID"; GetInt gives 0 when the key was never set.
		StartCoroutine(GetFillCodeActivity(PlayerPrefs.GetInt("act_ID")));
		Debug.Log("Analytical score is "+ PlayerPrefs.GetInt("game_Analytical"));
		Debug.Log("Remembering score is "+ PlayerPrefs.GetInt("game_Remembering"));
	}

	// Update is called once per frame
	void Update () {
		// Escape, which is also the Android back button in Unity, leaves for the main_menu scene
		// without grading the current item.
		if (Input.GetKeyDown(KeyCode.Escape)){
			 Application.LoadLevel("main_menu");
		}
	}

	//function to get from backend data
	IEnumerator GetFillCodeActivity(int quiz_ID)
	{

		// The panel is hidden again on both the error branch and the success branch.
		LoadingPanel.SetActive(true);

		//Loading the questions
		string post_url = viewFillCodeUrl  +"quiz_ID="+quiz_ID;
		// Post the URL to the site and create a download object to get the result.
		WWW hs_post = new WWW(post_url);
		// Yielding the WWW object suspends the coroutine until the request finishes, while frames
		// keep running.
		yield return hs_post; // Wait until the download is done

		// On a network error the lists stay empty, nothing is shown and CountScrabble keeps 0.
		if (hs_post.error != null)
		{
			LoadingPanel.SetActive(false);
			print("There was an error posting the high score: " + hs_post.error);
		}
		else{
			LoadingPanel.SetActive(false);
			Debug.Log(hs_post.text);
			JSONNode N =  JSON.Parse(hs_post.text);
			// Last valid index, e.g. 4 items give 3.
			CountScrabble = N["scores"].Count-1;
			// An empty array ends the quiz at once; the code below reads element 0 and needs at
			// least one item.
			if(N["scores"].Count==0){
				NextPanel.SetActive(true);
				yield break;
			}
			for (int i =0;i<N["scores"].Count;i++){
				// SimpleJSON nodes convert implicitly to string here and, for q_codeitem, to int.
				question.Add(N["scores"][i]["question_codeQ"]);
				
				choices1.Add(N["scores"][i]["code_ans1"]);
				choices2.Add(N["scores"][i]["code_ans2"]);
				choices3.Add(N["scores"][i]["code_ans3"]);
				choices4.Add(N["scores"][i]["code_ans4"]);
				choices5.Add(N["scores"][i]["code_ans5"]);
				choices6.Add(N["scores"][i]["code_ans6"]);
				choices7.Add(N["scores"][i]["code_ans7"]);
				choices8.Add(N["scores"][i]["code_ans8"]);
				choices9.Add(N["scores"][i]["code_ans9"]);
				choices10.Add(N["scores"][i]["code_ans10"]);
				q_codeitem.Add(N["scores"][i]["q_codeitem"]);
				Category.Add(N["scores"][i]["category"]);



			}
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

			//processing string for array like answer
			string tx =choices4[MinCount];
			string[] words = tx.Split(char.Parse(";"));
			for (int q  = 0;q<words.Length;q++){
				Debug.Log("W:"+words[q]);
				
	
			}
			// Puts the first item's question on screen.
			Label.GetComponent<Text>().text = question[MinCount];
			Debug.Log("Category is "+Category[MinCount]);


		}
		
		
		
	}


	/// <summary>
	/// Moves to the next item or ends the quiz. submitQuestion calls it after storing the score, so
	/// the points belong to the item being left. With 3 items CountScrabble is 2: calls at MinCount
	/// 0 and 1 advance, and the call at 2 shows NextPanel.
	/// </summary>
	public void DestroyAll(){
		//checking activity
		if(MinCount<CountScrabble){
			// All ten fields are emptied, hidden ones included, so text typed for this item can't
			// be graded against the next one.
			var C = input1.GetComponent<InputField>();
			C.Select();
			C.text = string.Empty;
			var C1 = input2.GetComponent<InputField>();
			C1.Select();
			C1.text = string.Empty;
			var C2 = input3.GetComponent<InputField>();
			C2.Select();
			C2.text = string.Empty;
			var C3 = input4.GetComponent<InputField>();
			C3.Select();
			C3.text = string.Empty;	
			var C4 = input5.GetComponent<InputField>();
			C4.Select();
			C4.text = string.Empty;	
			var C5 = input6.GetComponent<InputField>();
			C5.Select();
			C5.text = string.Empty;
			var C6 = input7.GetComponent<InputField>();
			C6.Select();
			C6.text = string.Empty;
			var C7 = input8.GetComponent<InputField>();
			C7.Select();
			C7.text = string.Empty;
			var C8 = input9.GetComponent<InputField>();
			C8.Select();
			C8.text = string.Empty;
			var C9 = input10.GetComponent<InputField>();
			C9.Select();
			C9.text = string.Empty;

			// The bound check above keeps this index at most CountScrabble, so every list has an
			// entry for it.
			MinCount = MinCount +1;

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
			Label.GetComponent<Text>().text = question[MinCount];


		}else{

			// No item left: MinCount stays at the last index, so any later call ends up here
			// again.
			NextPanel.SetActive(true);
			Debug.Log("Youre Score" + PlayerPrefs.GetInt("ScoreCustom"));

		}
	}

	public void NextQuiz(){
		// Scores are already stored in PlayerPrefs by the time the Result scene loads.
		Application.LoadLevel("Result");
	}

	//function to scramble the letters of a word
	public string ScrambleWord(string word){
		// Builds a random permutation of word's characters by repeatedly taking a random letter
		// out of the remaining string and appending it. Random.Range with int arguments excludes
		// the upper bound, so every pick is a valid index. Example: "abc", pick 1 gives 'b' and
		// leaves "ac", pick 0 gives 'a' and leaves "c", result "bac". An empty string returns an
		// empty string.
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
	/// Grades the current item, updates the PlayerPrefs scores and then advances through
	/// DestroyAll. Field 1 is checked first, and each later field only while correctInRow is above
	/// 0. An empty field is skipped without breaking the run. A field counts as right when its text
	/// exactly equals one of the semicolon-separated entries of its choices string, with case
	/// counted. A wrong field resets both counters to 0 and stops further checks. Example: right,
	/// empty, right gives 2, while right, wrong, right gives 0.
	/// </summary>
	public void submitQuestion(){
		// counter of correct answers in a row
		int correctInRow = 0;
		// score_act rises and resets together with correctInRow, so both end with the same value.
		int score_act = 0;



		

			//ANSWER VERIFICATION
			
			//checking Ans1
			if(input1.GetComponentInChildren<Text>(true).text != string.Empty){
				string tx =choices1[MinCount];
				// Splitting on ';' means an answer string "a;b" accepts either "a" or "b".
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

			}
			//checking Ans3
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

			}

			//checking Ans4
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

			}
			//checking Ans5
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

			}
			//checking Ans7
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

			}

			//checking Ans8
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

			}
			//checking Ans9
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

			}
			//checking Ans10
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

		// Any correct run adds the item's q_codeitem value, not the number of right fields. It
		// goes to game_Analytical when Category is exactly "Analytical" and to game_Remembering
		// for any other category. Example: 4 fields, the first two right and the rest empty, adds
		// 4.
		if(score_act==0){

		}else{
			if(Category[MinCount] == "Analytical"){
				int value = PlayerPrefs.GetInt("game_Analytical");
				value +=(q_codeitem[MinCount]);
				PlayerPrefs.SetInt("game_Analytical",value);
				Debug.Log("Analytical score is "+ value+ ":"+score_act);
			}
			else{
				int value = PlayerPrefs.GetInt("game_Remembering");
				value +=(q_codeitem[MinCount]);
				PlayerPrefs.SetInt("game_Remembering",value);
				Debug.Log("Remembering score is "+ value);
			}
		}
		// ScoreCustom gains the length of the correct run, which is 2 in the example above.
		if(correctInRow==0){
			

		}else{
			int value = PlayerPrefs.GetInt("ScoreCustom");
			value +=(correctInRow);
			PlayerPrefs.SetInt("ScoreCustom", value);

		}
		// Runs after both scores are saved, so advancing never loses this item's points.
		DestroyAll();
		
		
		
	}
}
