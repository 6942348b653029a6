/*
 * Checks the splash and loading scenes' timing, the first-run values they store and their move to
 * main_menu.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests : Game
{
    [Fact]
    public void SplashStoresFirstRunValuesThenOpensMainMenuAfterTwoSeconds()
    {
        // An existing WeLevel of 3 is kept, while SurLevel starts at 1 and the other keys are
        // created.
        PlayerPrefs.SetInt("WeLevel", 3);
        var output = Play("splash", "wait 1.9");
        Assert.DoesNotContain("Loaded scene main_menu", output);
        Assert.Equal(3, PlayerPrefs.GetInt("WeLevel"));
        Assert.Equal(1, PlayerPrefs.GetInt("SurLevel"));
        foreach (var key in new[] { "onLine_now", "ScoreOffline", "checkReg", "JavaAbility", "Survival", "FreeMode" })
        {
            Assert.True(PlayerPrefs.HasKey(key), key);
        }
        // The switch lies between 1.9 and 2.1 seconds.
        Assert.Contains("Loaded scene main_menu", Play("splash", "wait 2.1"));
    }

    [Fact]
    public void LoadingFillsTheBarThenOpensMainMenu()
    {
        Play("loading", "wait 1");
        var bar = GameObject.Find("LoadingBar").GetComponent<Image>();
        // After one second the bar is about half full.
        Assert.InRange(bar.fillAmount, 0.45f, 0.55f);
        Assert.Contains("Loaded scene main_menu", Play("loading", "wait 2.1"));
    }
}
