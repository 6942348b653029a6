/*
 * Drives a settings screen that shows or hides account buttons on Start from Connection.isLoggedIn
 * and the PlayerPrefs flag onLine_now. Its public methods, used as UI handlers, set volume, toggle
 * audio pause, log in or out, and switch scenes. Escape returns to main_menu.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class settings : MonoBehaviour
{
    public AudioMixer audioMixer;
    public GameObject btn_JoinGroup;
    public GameObject signIn;
    public GameObject signOut;
    public GameObject signup;
    public Button btn_Login;
    public Sprite sp1;

    // Use this for initialization
    void Start()
    {
        // When logged in, this flips the join button and swaps the login button sprite, but the
        // onLine_now check below then sets the join button's state again.
        if (Connection.isLoggedIn == true)
        {
            bool isActive = btn_JoinGroup.activeSelf;
            btn_JoinGroup.SetActive(!isActive);
            btn_Login = GameObject.Find("btn_Login").GetComponent<Button>();
            btn_Login.image.sprite = sp1;
        }

        if (PlayerPrefs.GetInt("onLine_now") == 1)
        {
            btn_JoinGroup.SetActive(true);
        }
        else
        {
            btn_JoinGroup.SetActive(false);
        }

        // Online shows only sign-out; otherwise sign-in and sign-up are shown.
        if (PlayerPrefs.GetInt("onLine_now") == 1)
        {
            signIn.SetActive(false);
            signOut.SetActive(true);
            signup.SetActive(false);
        }
        else
        {
            signIn.SetActive(true);
            signOut.SetActive(false);
            signup.SetActive(true);
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("main_menu");
        }
    }

    public void setVolume(float volume)
    {
        Debug.Log("volume");
        // Passes the slider value unchanged to the mixer's exposed volume parameter.
        audioMixer.SetFloat("volume", volume);
    }

    public void muteVolume()
    {
        // Toggles a global pause, so each call switches between silent and playing.
        AudioListener.pause = !AudioListener.pause;
    }
    public void loginUser()
    {
        if (!Connection.isLoggedIn)
        {
            SceneManager.LoadScene("login");
        }
        else
        {
            Connection.LogOut();
            SceneManager.LoadScene("main_menu");
        }
    }

    /// <summary>
    /// Clears the stored club and student IDs and marks the player offline, so the next Start shows
    /// sign-in again.
    /// </summary>
    public void logoutUser()
    {
        PlayerPrefs.SetString("Club_Code", string.Empty);
        PlayerPrefs.SetString("stud_dataID", string.Empty);
        PlayerPrefs.SetString("club_ID", string.Empty);
        PlayerPrefs.SetInt("onLine_now", 0);
        Application.LoadLevel("main_menu");
    }

    public void joinUser()
    {
        SceneManager.LoadScene("register_User");
    }

    public void joinGroup()
    {
        SceneManager.LoadScene("join_group");
    }
}
