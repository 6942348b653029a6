/*
 * Advances a counter toward 100 at speed units per second, shows it as an image fill, and loads
 * main_menu once it reaches 100.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class loading : MonoBehaviour
{
    public Transform LoadingBar;

    [SerializeField]
    private float currentAmount;

    [SerializeField]
    private float speed;

    void Update()
    {
        if(currentAmount < 100f)
        {
            currentAmount += speed * Time.deltaTime;
            Debug.Log((int)currentAmount);
        }
        else
        {
            SceneManager.LoadScene("main_menu");
        }

        // Maps the 0 to 100 counter onto fill 0 to 1, so 50 gives 0.5.
        LoadingBar.GetComponent<Image>().fillAmount = currentAmount / 100;
    }
}
