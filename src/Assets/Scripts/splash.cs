/*
 * Seeds default PlayerPrefs values at launch and opens the main menu after a two-second wait.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class splash : MonoBehaviour {

    void Start()
    {
        if (Application.isEditor)
        {
            // Wiping every key in the editor makes each play session start from the defaults
            // below.
            PlayerPrefs.DeleteAll();
        }

        // Each key is set only when it is absent, so saved progress survives later launches; both
        // level counters start at 1 and every other key starts at 0.
        if (!PlayerPrefs.HasKey("onLine_now"))
        {
            PlayerPrefs.SetInt("onLine_now", 0);
        }

        if (!PlayerPrefs.HasKey("WeLevel"))
        {
            PlayerPrefs.SetInt("WeLevel", 1);
        }

        if (!PlayerPrefs.HasKey("SurLevel"))
        {
            PlayerPrefs.SetInt("SurLevel", 1);
        }

        if (!PlayerPrefs.HasKey("ScoreOffline"))
        {
            PlayerPrefs.SetInt("ScoreOffline", 0);
        }

        if (!PlayerPrefs.HasKey("checkReg"))
        {
            PlayerPrefs.SetInt("checkReg", 0);
        }

        if (!PlayerPrefs.HasKey("JavaAbility"))
        {
            PlayerPrefs.SetInt("JavaAbility", 0);
        }
        if (!PlayerPrefs.HasKey("Survival"))
        {
            PlayerPrefs.SetInt("Survival", 0);
        }
        if (!PlayerPrefs.HasKey("FreeMode"))
        {
            PlayerPrefs.SetInt("FreeMode", 0);
        }

        StartCoroutine(OpenMainMenu());
    }

    IEnumerator OpenMainMenu()
    {
        yield return new WaitForSeconds(2);
        SceneManager.LoadScene("main_menu");
    }
}
