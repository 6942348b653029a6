/*
 * Menu button handlers that save the chosen mode under the Difficulty preference before loading
 * that mode's scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class main_menu : MonoBehaviour
{
    public void freeMode()
    {
        PlayerPrefs.SetString("Difficulty", "Free");
        SceneManager.LoadScene("free_final");
    }

    public void survivalMode()
    {
        PlayerPrefs.SetString("Difficulty", "Survival");
        SceneManager.LoadScene("sur_final");
    }
}
