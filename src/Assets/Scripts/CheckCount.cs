/*
 * Fetches a count for a fixed club code when the scene starts and logs whether it has reached ten.
 * The trimmed reply must be an integer for int.Parse; for example, "12" logs the first message and
 * "7" the second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CheckCount : MonoBehaviour
{
    public GameObject LoadingPanel;
    private string viewCountUrl = "http://quizserver-mirror.example/mobile/getCount.php?";
    // Start is called before the first frame update
    void Start()
    {

        StartCoroutine(GetCount("18050"));
    }
    IEnumerator GetCount(string clubCode)

    {
        LoadingPanel.SetActive(true);
        string post_url = viewCountUrl + "club_Code=" + clubCode;
        WWW hs_post = new WWW(post_url);
        yield return hs_post;



        if (hs_post.error != null)
        {
            LoadingPanel.SetActive(false);
            print("There was an error posting the high score: " + hs_post.error);
        }
        else
        {
            if (int.Parse(hs_post.text.Trim()) >= 10)
            {
                Debug.Log("Good To Know");
            }
            else {
                Debug.Log("Youre Question is not yet done.");
            }
            LoadingPanel.SetActive(false);
             }
    }
}
