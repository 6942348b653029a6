/*
 * Plays whole offline rounds and single word screens, checking scores, level and ability progress,
 * the answer summary, the database copy and letter layout.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OfflineTests : Game
{
    [Fact]
    public void AFreeModeRoundScoresWordsChoicesAndCodeThenMovesTheLevelOn()
    {
        PlayerPrefs.SetInt("WeLevel", 1);
        PlayerPrefs.SetInt("JavaAbility", 5);
        // Submitting before spelling anything leaves freeAnswer empty and stays on the first word,
        // whose hint is checked next.
        Play("main_menu", "call freeMode", "call Choose", "call submitQuestion");
        Assert.Equal("", PlayerPrefs.GetString("freeAnswer"));
        Assert.Equal("The language this game teaches", TextOf("HintLabel"));
        Spell("JAVA");
        Do("call submitQuestion");
        Spell("NIT");
        Do("call submitQuestion");
        // One right word (JAVA) and one wrong (NIT) give 10 in both ScoreOffline and FreeMode.
        Assert.Equal(10, PlayerPrefs.GetInt("ScoreOffline"));
        Assert.Equal(10, PlayerPrefs.GetInt("FreeMode"));
        Spell("VOID");
        Assert.Contains("Loaded scene OfflineMCQ", Do("call submitQuestion"));
        Assert.Equal("WHICH KEYWORD DECLARES A CLASS?", TextOf("Label"));
        // The choices made are A, A, B, against the expected A, C, B shown later in Answer.
        Assert.Contains("Loaded scene OfflineFill", Do("call ChoiceA", "call ChoiceA", "call ChoiceB"));
        Assert.True(Active("input2"));
        Assert.False(Active("input3"));
        // The fill screen shows input2 but not input3. Submitting it and going on opens the result
        // scene.
        Assert.Contains("Loaded scene Result2", Do("type input1 main", "type input2 print", "call submitQuestion", "call NextQuiz"));
        Assert.Equal("50", TextOf("Score"));
        Assert.Equal(50, PlayerPrefs.GetInt("FreeMode"));
        Assert.Equal(2, PlayerPrefs.GetInt("WeLevel"));
        // JavaAbility goes from 5 to 55, gaining the round's score of 50, and WeLevel moves from 1
        // to 2.
        Assert.Equal(55, PlayerPrefs.GetInt("JavaAbility"));
        // Both summaries start with a newline, then list the words, the choices and the code
        // answers in that order. Answer keeps alternatives separated by ";".
        Assert.StartsWith("\nJAVA\nINT\nVOID\nA\nC\nB\nmain\nprintln;print\n", TextOf("Answer"));
        Assert.StartsWith("\nJAVA\nNIT\nVOID\nA\nA\nB\nmain\nprint\n", TextOf("YourAnswer"));
        Assert.Contains("Loaded scene main_menu", Do("call HomePage"));
        // HomePage clears both stored answer strings.
        Assert.Equal("", PlayerPrefs.GetString("freeAnswer") + PlayerPrefs.GetString("freeAnswer2"));
    }

    [Fact]
    public void ASurvivalRoundScoresSurvivalAndNeedsTheCodesFirstAnswerRight()
    {
        PlayerPrefs.SetInt("WeLevel", 1);
        PlayerPrefs.SetInt("SurLevel", 2);
        Play("main_menu", "call survivalMode", "call Choose");
        Spell("CLASS");
        Do("call submitQuestion");
        Spell("STATIC");
        Do("call submitQuestion");
        Spell("BOOLEAN");
        // The survival round puts its 50 into Survival and leaves FreeMode at 0. Only SurLevel
        // moves on (2 to 3); WeLevel stays 1.
        Do("call submitQuestion", "call ChoiceC", "call ChoiceB", "type input1 For", "type input2 +=", "call submitQuestion", "call NextQuiz");
        Assert.Equal("50", TextOf("Score"));
        Assert.Equal(50, PlayerPrefs.GetInt("Survival"));
        Assert.Equal(0, PlayerPrefs.GetInt("FreeMode"));
        Assert.Equal(3, PlayerPrefs.GetInt("SurLevel"));
        Assert.Equal(1, PlayerPrefs.GetInt("WeLevel"));
    }

    [Fact]
    public void ABundledDatabaseThatCouldNotBeReadIsCopiedAtTheNextStart()
    {
        PlayerPrefs.SetInt("WeLevel", 1);
        foreach (var scene in new[] { "OfflineQuiz", "OfflineMCQ", "OfflineFill" })
        {
            // The copied database is deleted and CODE2LEARN_DATA points at a folder that does not
            // exist, so the first open has no bundled file. With the variable cleared, the next
            // open must copy the file and run without an exception.
            File.Delete(Path.Combine(Application.persistentDataPath, "code2learndb.db"));
            Environment.SetEnvironmentVariable("CODE2LEARN_DATA", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
            Play(scene);
            Environment.SetEnvironmentVariable("CODE2LEARN_DATA", null);
            Assert.DoesNotContain("Exception", Play(scene));
        }
    }

    [Fact]
    public void FillIntheBlankFailsAWrongWordResetsAndPassesTheRightOne()
    {
        PlayerPrefs.SetInt("WeLevel", 2);
        Play("FillIntheBlank");
        // SCALS has the right letters in the wrong order and shows the failed panel; reset empties
        // Label.
        Spell("SCALS");
        Do("call submitQuestion");
        Assert.Equal(new[] { false, true }, new[] { Active("PanelSuccess"), Active("PanelFailed") });
        Do("call reset");
        Assert.Equal("", TextOf("Label"));
        Spell("CLASS");
        // Half a second is waited after a right word before the success panel is checked. WeLevel
        // goes from 2 to 3 and JavaAbility from unset to 1.
        Do("call submitQuestion", "wait 0.5");
        Assert.Equal(new[] { true, false }, new[] { Active("PanelSuccess"), Active("PanelFailed") });
        Assert.Equal(3, PlayerPrefs.GetInt("WeLevel"));
        Assert.Equal(1, PlayerPrefs.GetInt("JavaAbility"));
        Assert.Equal("1", TextOf("numberText"));
        Assert.Contains("Loaded scene main_menu", Do("call BacktoHome"));
        Assert.Contains("Loaded scene free_final", Play("FillIntheBlank", "key Escape"));
        PlayerPrefs.SetInt("WeLevel", 3);
        var lastLetters = "";
        // Twenty openings of level 3 must not all put G on button 5, which checks that the letter
        // order varies.
        for (int i = 0; i < 20; i++)
        {
            Play("FillIntheBlank");
            lastLetters += TextOf("5");
        }
        Assert.NotEqual("GGGGGGGGGGGGGGGGGGGG", lastLetters);
    }

    [Fact]
    public void LettersTooWideForOneRowGoOnToTheNextAndThePanelGrows()
    {
        PlayerPrefs.SetInt("WeLevel", 3);
        Play("FillIntheBlank", "wait 0.1");
        var panel = GameObject.Find("ParentPanel").GetComponent<RectTransform>();
        // Six letters are laid out 40 apart: child 3 sits at 3 × 40 = 120. A row holds four, so
        // child 5 is second on the next row, at (40, -27). Two rows of 27 make the panel 54 high.
        Assert.Equal(6, panel.childCount);
        Assert.Equal(new Vector2(120, 0), panel.GetChild(3).GetComponent<RectTransform>().anchoredPosition);
        Assert.Equal(new Vector2(40, -27), panel.GetChild(5).GetComponent<RectTransform>().anchoredPosition);
        Assert.Equal(54, panel.sizeDelta.y);
    }

    [Fact]
    public void SurvivalHintsCostScoreAndEachRightWordWinsOne()
    {
        PlayerPrefs.SetInt("WeLevel", 1);
        // With no Hint stored, hintText leaves the button on. With Hint 1 it shows "x 0" and turns
        // the button off.
        Play("FillIntheBlankSurvival", "call hintText");
        Assert.True(GameObject.Find("buttonHint").GetComponent<Button>().interactable);
        PlayerPrefs.SetInt("Hint", 1);
        Play("FillIntheBlankSurvival", "call hintText");
        Assert.Equal("x 0", TextOf("HintAvail"));
        Assert.False(GameObject.Find("buttonHint").GetComponent<Button>().interactable);
        Spell("JAVA");
        Do("call submitQuestion", "wait 0.5");
        // The right word lifts JavaAbility to 100 and gives back one hint, so Hint is 1 again.
        Assert.Equal(100, PlayerPrefs.GetInt("JavaAbility"));
        Assert.Equal(1, PlayerPrefs.GetInt("Hint"));
        Assert.Equal(2, PlayerPrefs.GetInt("WeLevel"));
        Assert.Equal("100", TextOf("numberText"));
        Assert.Contains("Loaded scene sur_final", Do("key Escape"));
    }

    [Fact]
    public void DbLogsTheWordOfTheLevelReached()
    {
        PlayerPrefs.SetInt("WeLevel", 2);
        // With WeLevel 2, the db scene logs the word "class".
        Assert.Contains("value= class", Play("db"));
    }
}
