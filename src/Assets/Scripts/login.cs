/*
 * Signs a user in by posting email and password. When the reply starts with "0", it copies the
 * returned ID and group code into Connection's static fields before loading the code2learn scene.
 * Cancelling opens a native Android yes/no dialog through JNI. Its Java click listeners only set
 * two flags, and Update polls the yes flag so that the move to the settings scene happens on
 * Unity's main thread.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class login : MonoBehaviour
{
    public InputField txtEmail;
    public InputField txtPwd;
    public InputField txtID;
    public InputField club_Code;
    public Button btnLogin;
    public Button btnCancel;

    private const int ButtonWidth = 256;
    private const int ButtonHeight = 64;

    /// <summary>
    /// Implements Android's DialogInterface.OnClickListener in C#. The click arrives on the Android
    /// UI thread, so the listener just records the choice for Update to read.
    /// </summary>
    private class PositiveButtonListener : AndroidJavaProxy
    {
        private login mDialog;

        public PositiveButtonListener(login d) : base("android.content.DialogInterface$OnClickListener")
        {
            mDialog = d;
        }

        public void onClick(AndroidJavaObject obj, int value)
        {
            mDialog.mYesPressed = true;
            mDialog.mNoPressed = false;
        }
    }

    // negative button listener
    private class NegativeButtonListener : AndroidJavaProxy
    {
        private login mDialog;

        public NegativeButtonListener(login d) : base("android.content.DialogInterface$OnClickListener")
        {
            mDialog = d;
        }

        public void onClick(AndroidJavaObject obj, int value)
        {
            mDialog.mYesPressed = false;
            mDialog.mNoPressed = true;
        }
    }

    /// <summary>
    /// The dialog listeners write these flags and Update reads them; dismissing the dialog without
    /// a button leaves both unchanged.
    /// </summary>
    private bool mYesPressed = false;
    private bool mNoPressed = false;
    private string mMessage = "Do you want to cancel login?";

    void Update()
    {
        if (mYesPressed)
        {
            SceneManager.LoadScene("settings");
        }
    }

    public void Login()
    {
        StartCoroutine(LoginManager());
    }

    public void CancelLogin()
    {
        showDialog();
    }

    public void VerifyInputs()
    {
        // Both fields need at least 8 characters, so a 7-character password keeps the button
        // disabled.
        btnLogin.interactable = (txtEmail.text.Length >= 8 && txtPwd.text.Length >= 8);
    }

    IEnumerator LoginManager()
    {
        WWWForm form = new WWWForm();
        form.AddField("email", txtEmail.text);
        form.AddField("pwd", txtPwd.text);

        WWW www = new WWW("https://learnquiz.example/mobile/login.php", form);

        yield return www;

        if (www.text.StartsWith("0"))
        {
            // A successful reply is tab-separated as status, ID and group code, so "0\t42\tG7"
            // stores ID "42" and group code "G7".
            Connection.id = www.text.Split('\t')[1];
            Connection.email = txtEmail.text;
            Connection.groupCode = (www.text.Split('\t')[2]);
            SceneManager.LoadScene("code2learn");
        }
        else
        {
            Debug.Log("Sign in failed, Error # " + www.text);
        }
    }

    private void showDialog()
    {
        Debug.Log("No compatible devices/platform available");
        // obtain activity context
        AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = ajc.GetStatic<AndroidJavaObject>("currentActivity");

        // Android dialogs have to be built and shown on the Android UI thread, so the builder runs
        // inside runOnUiThread.
        activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            AndroidJavaObject builder = new AndroidJavaObject("android/app/AlertDialog$Builder", activity);
            builder.Call<AndroidJavaObject>("setMessage", mMessage);
            builder.Call<AndroidJavaObject>("setCancelable", true);
            builder.Call<AndroidJavaObject>("setPositiveButton", "Yes", new PositiveButtonListener(this));
            builder.Call<AndroidJavaObject>("setNegativeButton", "No", new NegativeButtonListener(this));
            AndroidJavaObject dialog = builder.Call<AndroidJavaObject>("create");
            dialog.Call("show");
        }));
    }
}
