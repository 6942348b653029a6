/*
 * Signs a student in from the login screen: Update keeps the login button disabled until both
 * email and password hold at least 8 characters, and Login starts a coroutine that posts the
 * credentials together with the stored JavaAbility value. A reply whose first user carries a
 * non-negative stud_dataID stores that account's fields in PlayerPrefs and opens the main menu. An
 * empty reply or a negative ID shows notYetPanel instead, and a network error only hides the
 * loading panel and prints the error.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

public class Extlogin : MonoBehaviour {
    public InputField txtEmail;
    public InputField txtPwd;
    public InputField txtID;
    public GameObject LoadingPanel;
    public GameObject notYetPanel;
    public Button btnLogin;
    public Button btnCancel;
    string viewLoginUrl = "https://quizportal.example/mobile/login.php?";

    public void Login()
    {
        StartCoroutine(LoginManager());
    }

    /// <summary>
    /// Cancel leaves the login screen through showDialog, which loads the main menu rather than
    /// opening any dialog.
    /// </summary>
    public void CancelLogin()
    {
        showDialog();
    }

    public void CloseWindows()
    {
        notYetPanel.SetActive(false);
    }

    public void showDialog()
    {
        Application.LoadLevel("main_menu");
    }

    public void Update()
    {
        // Runs every frame, so the button state follows each edit; for example, a 7-character
        // password keeps login disabled whatever the email length.
        if (txtEmail.text.Length < 8 || txtPwd.text.Length < 8)
        {
            btnLogin.interactable = false;
        }
        else
        {
            btnLogin.interactable = true;
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel("settings");
        }
    }

    #region MySQL
    IEnumerator LoginManager()
    {
        LoadingPanel.SetActive(true);
        // PlayerPrefs.GetInt returns 0 when the key was never set, so the field is sent as "0" in
        // that case.
        string javaability = string.Empty + PlayerPrefs.GetInt("JavaAbility");
        WWWForm form = new WWWForm();
        form.AddField("email", txtEmail.text);
        form.AddField("pwd", txtPwd.text);
        form.AddField("javaability", javaability);
        Debug.Log(viewLoginUrl + "email=" + WWW.EscapeURL(txtEmail.text) + "&javaability=" + javaability);
        WWW hs_post = new WWW(viewLoginUrl, form);
        yield return hs_post;
        if (hs_post.error != null)
        {
            LoadingPanel.SetActive(false);
            print("There was an error posting the high score: " + hs_post.error);
        }
        else {
            Debug.Log("result is " + hs_post.text.Trim());
            JSONNode item = JSON.Parse(hs_post.text);
            if (hs_post.text == string.Empty)
            {
                LoadingPanel.SetActive(false);
                notYetPanel.SetActive(true);
            }
            else if ((int)item["users"][0]["stud_dataID"] >=0)
            {
                LoadingPanel.SetActive(false);
                PlayerPrefs.SetString("txtEmail",txtEmail.text);
                PlayerPrefs.SetString("Club_Code", item["users"][0]["club_code"]);
                PlayerPrefs.SetString("stud_dataID", item["users"][0]["stud_dataID"]);
                PlayerPrefs.SetString("club_ID", item["users"][0]["club_ID"]);
                PlayerPrefs.SetInt("onLine_now", 1);
                Application.LoadLevel("main_menu");
				Debug.Log("Good To Know");
            }
            else {
                LoadingPanel.SetActive(false);
                notYetPanel.SetActive(true);
            }
        }
    }
    #endregion
}
