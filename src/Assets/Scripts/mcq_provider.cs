/*
 * Posts the current student's ID, score and ability value from Connection as a form to the MCQ
 * score endpoint, then logs whether the reply began with "0". Pressing Escape returns to the
 * code2learn scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class mcq_provider : MonoBehaviour
{
    public Button btn_Next;
    public Toggle chk_Question;
    public Text txt_Question;
    public Text txt_Score;

    private void Start()
    {
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("code2learn");
        }
    }

    public void receiveDataFromDB()
    {
    }

    public void ActiveToggle()
    {
    }

    public void submitScore()
    {
        StartCoroutine(submitScoreProvider());
    }

    IEnumerator submitScoreProvider()
    {
        WWWForm form = new WWWForm();
        form.AddField("stud_dataID", Connection.id);
        form.AddField("stud_Score", Connection.score);
        form.AddField("stud_javaBility", Connection.javaAbility + 15);

        WWW data = new WWW("https://learnquiz.example/code2learn/mcq_score.php", form);

        yield return data;

        // Any reply whose first character is "0" counts as success; either way the reply is only
        // logged and no state changes.
        if (data.text.StartsWith("0"))
        {
            Debug.Log("Data is now submitted to the server");
        }
        else
        {
            Debug.Log("Error no: " + data.text);
        }
    }
}
