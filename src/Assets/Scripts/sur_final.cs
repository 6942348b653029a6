/*
 * Sends the player to the main_menu scene when Escape is pressed; the button field and
 * BasicButtonsHandler carry no behaviour.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Timers;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class sur_final : MonoBehaviour {

    public Button btnHandler;
    // Use this for initialization
    void Start()
    {
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("main_menu");
        }
    }

    public void BasicButtonsHandler(BaseEventData baseEventData)
    {
    }

}
