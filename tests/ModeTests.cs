/*
 * Checks the main menu's two modes, the level buttons each mode turns on, the settings screen and
 * the Escape key. Each test opens scenes and reads the console, PlayerPrefs and the state of UI
 * objects.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;

public class ModeTests : Game
{
    [Fact]
    public void MainMenuOpensFreeOrSurvivalModeWithItsDifficulty()
    {
        // Free mode must leave Difficulty at something other than "Survival"; survival mode sets
        // it to "Survival".
        Assert.Contains("Loaded scene free_final", Play("main_menu", "call freeMode"));
        Assert.NotEqual("Survival", PlayerPrefs.GetString("Difficulty"));
        Assert.Contains("Loaded scene sur_final", Play("main_menu", "call survivalMode"));
        Assert.Equal("Survival", PlayerPrefs.GetString("Difficulty"));
    }

    [Fact]
    public void OnlyTheLevelReachedInTheModeIsOn()
    {
        // Each mode reads its own key: WeLevel for free mode, SurLevel for survival. Only the
        // button of the level reached is on, not the levels below it, so 2 gives false, true,
        // false.
        PlayerPrefs.SetInt("WeLevel", 2);
        PlayerPrefs.SetInt("SurLevel", 3);
        Play("main_menu", "call freeMode");
        Assert.Equal(new[] { false, true, false }, new[] { On("Level1"), On("Level2"), On("Level3") });
        Play("main_menu", "call survivalMode");
        Assert.Equal(new[] { false, false, true }, new[] { On("Level1"), On("Level2"), On("Level3") });
    }

    [Fact]
    public void ChooseLevelOpensTheQuizOrTheModesLeaderboard()
    {
        Assert.Contains("Loaded scene OfflineQuiz", Play("free_final", "call Choose"));
        // The trailing space keeps "leaderboards " from also matching the survival scene name.
        Assert.Contains("Loaded scene leaderboards ", Play("main_menu", "call freeMode", "call getLeaderBoards"));
        Assert.Contains("Loaded scene leaderboardsSurvival", Play("main_menu", "call survivalMode", "call getLeaderBoards"));
    }

    [Fact]
    public void SettingsShowsSignInWhenSignedOutAndSignOutWhenSignedIn()
    {
        Play("settings");
        Assert.Equal(new[] { true, true, false, false }, new[] { Active("signIn"), Active("signup"), Active("signOut"), Active("btn_JoinGroup") });
        // onLine_now set to 1 is what makes settings show the signed-in buttons.
        PlayerPrefs.SetInt("onLine_now", 1);
        Play("settings");
        Assert.Equal(new[] { false, false, true, true }, new[] { Active("signIn"), Active("signup"), Active("signOut"), Active("btn_JoinGroup") });
    }

    [Fact]
    public void SettingsAfterALoginShowsTheLoggedInSpriteAndLogsOut()
    {
        // A set Connection.id shows the sp1 sprite. The first loginUser logs out and goes home;
        // the second, now logged out, opens login.
        Connection.id = "1";
        Play("settings");
        var script = GameObject.Find("settings").GetComponent<settings>();
        Assert.Same(script.sp1, GameObject.Find("btn_Login").GetComponent<Image>().sprite);
        Assert.Contains("Loaded scene main_menu", Play("settings", "call loginUser"));
        Assert.False(Connection.isLoggedIn);
        Assert.Contains("Loaded scene login", Play("settings", "call loginUser"));
    }

    [Fact]
    public void SettingsSetsTheVolumeAndMutes()
    {
        // setVolume writes the mixer's "volume" parameter, here -20. muteVolume toggles
        // AudioListener.pause, so the second call unpauses.
        Play("settings", "call setVolume -20", "call muteVolume");
        float volume;
        Assert.True(GameObject.Find("settings").GetComponent<settings>().audioMixer.GetFloat("volume", out volume));
        Assert.Equal(-20, volume);
        Assert.True(AudioListener.pause);
        Play("settings", "call muteVolume");
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void SettingsLogoutForgetsTheGroupAndItsButtonsOpenTheirScenes()
    {
        PlayerPrefs.SetString("Club_Code", "18050");
        PlayerPrefs.SetString("stud_dataID", "1");
        PlayerPrefs.SetString("club_ID", "1");
        PlayerPrefs.SetInt("onLine_now", 1);
        Assert.Contains("Loaded scene main_menu", Play("settings", "call logoutUser"));
        // Joining the three strings checks in one assert that logout cleared all of them.
        Assert.Equal("", PlayerPrefs.GetString("Club_Code") + PlayerPrefs.GetString("stud_dataID") + PlayerPrefs.GetString("club_ID"));
        Assert.Equal(0, PlayerPrefs.GetInt("onLine_now"));
        Assert.Contains("Loaded scene register_User", Play("settings", "call joinUser"));
        Assert.Contains("Loaded scene join_group", Play("settings", "call joinGroup"));
        Assert.Contains("Loaded scene main_menu", Play("settings", "key Escape"));
    }

    [Fact]
    public void EscapeLeavesTheSurvivalScenes()
    {
        Assert.Contains("Loaded scene survival_mode_level", Play("sur_bjs", "key Escape"));
        Assert.Contains("Loaded scene survival_mode_level", Play("sur_dt", "key Escape"));
        Assert.Contains("Loaded scene main_menu", Play("sur_final", "key Escape"));
        // Leaving sur_final needs Escape; waiting a second loads nothing.
        Assert.DoesNotContain("Loaded scene main_menu", Play("sur_final", "wait 1"));
    }
}
