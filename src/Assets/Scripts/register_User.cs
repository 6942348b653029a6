/*
 * Registers a student by posting the form fields, then routes on the server's reply code: "0"
 * returns to the main menu, "3" opens the email-taken panel and any other reply opens the generic
 * error panel. VerifyInputs enables the register button based on field lengths.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class register_User : MonoBehaviour
{
    public InputField txtEmail;
    public InputField txtPwd;
    public InputField txtFname;
    public InputField txtLname;
    public Dropdown cmbGnd;
    public GameObject pnlEmailExist;
    public GameObject pnlError;
    public InputField txtStudDOB;
    public Button btnRegister;
    public Button btnCancel;

    public void CancelRegistration()
    {
        Application.LoadLevel("main_menu");
    }

    public void CallRegister()
    {
        StartCoroutine(Register());
    }

    IEnumerator Register()
    {
        WWWForm form = new WWWForm();
        form.AddField("stud_Email", txtEmail.text);
        form.AddField("stud_Pwd", txtPwd.text);
        form.AddField("stud_FirstName", txtFname.text);
        form.AddField("stud_LastName", txtLname.text);
        // Sends the dropdown's selected index, not its label.
        form.AddField("stud_Gnd", cmbGnd.value);
        form.AddField("stud_dob", txtStudDOB.text);
        WWW www = new WWW("https://learnquiz.example/mobile/register.php", form);
        yield return www;

        Debug.Log(www.text);
        // The reply is compared for exact equality, so a reply with extra characters, such as a
        // trailing newline, falls through to the error panel.
        if (www.text == "0")
        {
            Debug.Log("User is now registered to Code2Learn");
            Application.LoadLevel("main_menu");
        }
        else
        {
            if (www.text == "3")
            {
                pnlEmailExist.SetActive(true);
            }
            else
            {
                pnlError.SetActive(true);
            }
        }

    }

    public void pnlClose()
    {
        pnlError.SetActive(false);
        pnlEmailExist.SetActive(false);
    }

    public void VerifyInputs()
    {
        // Email and password need 8 characters, each name needs 2 and the date of birth needs any
        // text, so a one-letter first name keeps the button off.
        btnRegister.interactable = (txtEmail.text.Length >= 8 &&
            txtPwd.text.Length >= 8 &&
            txtFname.text.Length >= 2 &&
            txtLname.text.Length >= 2 &&
            cmbGnd.value >= 0 && txtStudDOB.text.Length > 0);
    }

}
