/*
 * Enables the attached Button only when its asLevel equals the level number saved in PlayerPrefs,
 * and disables it otherwise, checking once at start.
 */
using UnityEngine;
using UnityEngine.UI;
public class CheckLevel : MonoBehaviour
{
    public int asLevel;
    void Start()
    {

        Debug.Log(PlayerPrefs.GetInt("WeLevel") + " " + asLevel);
        // Any Difficulty value other than exactly "Survival", including an unset one, falls
        // through to the WeLevel comparison.
        if (PlayerPrefs.GetString("Difficulty") == "Survival")
        {
            if (PlayerPrefs.GetInt("SurLevel") == asLevel)
            {
                GetComponent<Button>().interactable = true;
            }
            else
            {
                GetComponent<Button>().interactable = false;

            }

        }
        else {
            if (PlayerPrefs.GetInt("WeLevel") == asLevel)
            {
                GetComponent<Button>().interactable = true;
            }
            else
            {
                GetComponent<Button>().interactable = false;
            }
        }



    }
}
