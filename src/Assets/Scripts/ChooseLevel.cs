/*
 * Holds button handlers that switch scenes: Choose opens the quiz, and getLeaderBoards opens the
 * survival or regular leaderboard depending on the saved difficulty.
 */
using UnityEngine;
using UnityEngine.UI;
public class ChooseLevel : MonoBehaviour
{
    void Start()
    {
        
    }
    void Update()
    {
       
    }
    public void Choose()
    {
        Application.LoadLevel("OfflineQuiz");
    }
    public void getLeaderBoards()
    {
        if (PlayerPrefs.GetString("Difficulty") == "Survival")
        {
            Application.LoadLevel("leaderboardsSurvival");
        }
        else {
            Application.LoadLevel("leaderboards");
        }
    }
}
