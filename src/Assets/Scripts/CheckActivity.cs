/*
 * Lists the student's activities as buttons and controls entry to a quiz. Start schedules
 * LoadActivities every ten seconds, and each run starts GetActivity. GetActivity clears
 * ParentPanel, fetches the activity list for the stored stud_dataID and builds one button per
 * entry. Clicking a button goes through OnButtonClick to CheckQuiz, which asks the server whether
 * the quiz may be taken. Depending on the reply, it shows notYetPanel or limitPanel, or saves
 * category and act_ID to PlayerPrefs and loads the Quiz scene. LoadingPanel is shown during each
 * request and hidden on both success and error.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
using UnityEngine.UI;
public class CheckActivity : MonoBehaviour
{
    public GameObject LoadingPanel;
    public GameObject notYetPanel;
    public GameObject limitPanel;
    public GameObject buttonPrefab;

    public Transform ParentPanel;
    private string viewActivityUrl = "http://quizserver.example/mobile/getActivity.php?";
    private string checkItemUrl = "http://quizserver.example/mobile/getCount.php?";
    private string checkAttemptUrl = "http://quizserver.example/mobile/getAttempt.php?";
    // Start is called before the first frame update
    void Start()
    {

        // The first load comes after one second and then repeats every ten seconds. The string
        // must match the method name exactly, since InvokeRepeating looks the method up by name.
        InvokeRepeating("LoadActivities", 1f, 10f);
    }
    void LoadActivities()
    {
        
        StartCoroutine(GetActivity(PlayerPrefs.GetString("stud_dataID")));
    }
    IEnumerator GetActivity(string studID)

    {
      int childs = ParentPanel.childCount;
        // Walks the children from last to first and destroys the previous buttons, so each refresh
        // rebuilds the list instead of adding to it.
        for (int a = childs - 1; a >= 0; a--)
        {
            Destroy(ParentPanel.GetChild(a).gameObject);
        }
        LoadingPanel.SetActive(true);
        string post_url = viewActivityUrl + "stud_dataID=" + studID ;
        WWW hs_post = new WWW(post_url);
        yield return hs_post;

        if (hs_post.error != null)
        {
            LoadingPanel.SetActive(false);
            print("There was an error posting the high score: " + hs_post.error);
        }
        else {
            LoadingPanel.SetActive(false);
            var N = JSON.Parse(hs_post.text);
            Debug.Log(N["scores"].Count);
            Debug.Log(N["scores"][2]["act_name"]);
            for (int i = 0; i < N["scores"].Count; i++)
            {

                GameObject go = (GameObject)Instantiate(buttonPrefab);

                go.transform.SetParent(ParentPanel);

                Debug.Log(N["scores"][i]["act_id"]);

                go.name = N["scores"][i]["act_id"];

                // The label reads like "Name : Category (3) ", built from the name, category and
                // attempt count of the same entry.
                go.GetComponentInChildren<Text>().text = N["scores"][i]["act_name"] + " : " + N["scores"][i]["act_Category"] + " (" + N["scores"][i]["act_attempts"] + ") ";
                // Copy of i for the lambda; capturing i itself would give every button the final
                // loop value, N["scores"].Count.
                int index = i;
                go.GetComponent<Button>().onClick.AddListener(() => { OnButtonClick(go.name, N["scores"][index]["act_Category"]); });
            }
        }
        }
    // Update is called once per frame
    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel("main_menu");
        }

    }
    public void OnButtonClick(string ID, string category)
    {

        Debug.Log(ID);
        string ClubCode = PlayerPrefs.GetString("Club_Code");
        StartCoroutine(CheckQuiz(ClubCode,ID, category));
        
    }
    /// <summary>
    /// Hides both warning panels, whichever one was open.
    /// </summary>
    public void CloseWarn(string ID)
    {
        notYetPanel.SetActive(false);
        limitPanel.SetActive(false);
    }
    IEnumerator CheckQuiz(string clubCode, string ID, string category)
    
    {
      


       
        LoadingPanel.SetActive(true);
        string stuD_ID = PlayerPrefs.GetString("stud_dataID");
        // The query carries the club code, quiz ID and student ID; only the reply text decides
        // which branch runs below.
        string post_url = checkItemUrl + "club_Code=" + clubCode + "&quiz_ID="+ ID + "&stuD_ID=" + stuD_ID;
        Debug.Log(post_url);
        WWW hs_post = new WWW(post_url);
        yield return hs_post;

        if (hs_post.error != null)
        {
            LoadingPanel.SetActive(false);
            print("There was an error posting the high score: " + hs_post.error);
        }
        else {
            Debug.Log("Nasulod na text " + hs_post.text);
            LoadingPanel.SetActive(false);
            // A blank trimmed reply means the quiz is not open yet and "limit" means no attempts
            // are left; any other text opens the quiz.
            if (hs_post.text.Trim() == string.Empty)
            {
                notYetPanel.SetActive(true);
                

            }
            else if (hs_post.text.Trim() == "limit") {
                limitPanel.SetActive(true);
            }
            else
            {
                PlayerPrefs.SetString("category", category);
                // ID is the button name, which holds act_id; Int32.Parse throws if it is not an
                // integer, and then the scene load below does not run.
                PlayerPrefs.SetInt("act_ID", System.Int32.Parse(ID));
                Application.LoadLevel("Quiz");
            }
            }
        }
    /// <summary>
    /// Serializable holder for three of the keys found in each activity entry.
    /// </summary>
    [System.Serializable]
    public class Scores
    {

        public string act_id;
        public string act_name;
        public string act_attempts;
        
    }
    
}
