/*
 * Runs the online screens against a QuizServer started on a free local port for each test. It
 * covers registration, login, joining a group, listing and playing club activities, leaderboards
 * and score submission. A last test points the server at port 9 again and checks that every caller
 * logs the error and hides its loading panel.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class OnlineTests : Game
{
    /// <summary>
    /// Register form entries typed into the named fields, ready to run before a command.
    /// </summary>
    static readonly string[] Form = { "type txtEmail new@school.example", "type txtPwd secret123", "type txtFname Al", "type txtLname Bo", "type txtStudDOB 2001-02-03" };

    public OnlineTests()
    {
        // Listening on port 0 lets the system pick a free port. Stopping the probe frees it for
        // QuizServer. This constructor runs after the base one, so its server setting replaces the
        // port 9 default.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        new QuizServer(port);
        Environment.SetEnvironmentVariable("CODE2LEARN_SERVER", "http://127.0.0.1:" + port);
    }

    /// <summary>
    /// Stores the same three club keys that join_group saves after a right login, so tests can skip
    /// that screen.
    /// </summary>
    static void JoinClub()
    {
        PlayerPrefs.SetString("Club_Code", "18050");
        PlayerPrefs.SetString("stud_dataID", "1");
        PlayerPrefs.SetString("club_ID", "1");
    }

    [Fact]
    public void RegisterStoresANewStudentOnceAndShowsWhyItFails()
    {
        // The first registration opens main_menu. The same email again shows pnlEmailExist. A new
        // email with an empty date of birth shows pnlError. A one-letter first name turns the
        // register button off.
        Play("register_User", Form.Concat(new[] { "call VerifyInputs" }).ToArray());
        Assert.True(On("btnRegister"));
        Assert.Contains("Loaded scene main_menu", Do("call CallRegister"));
        Play("register_User", Form.Concat(new[] { "call pnlClose", "call CallRegister" }).ToArray());
        Assert.Equal(new[] { true, false }, new[] { Active("pnlEmailExist"), Active("pnlError") });
        Do("call pnlClose", "type txtEmail other@school.example", "type txtStudDOB", "call CallRegister");
        Assert.Equal(new[] { false, true }, new[] { Active("pnlEmailExist"), Active("pnlError") });
        Do("call pnlClose", "type txtFname A", "call VerifyInputs");
        Assert.Equal(new[] { false, false, false }, new[] { Active("pnlEmailExist"), Active("pnlError"), On("btnRegister") });
        Assert.Contains("Loaded scene main_menu", Do("call CancelRegistration"));
    }

    [Fact]
    public void LoginFillsTheConnectionOrLogsTheServersAnswerAndAsksBeforeCancelling()
    {
        // A seven-character password keeps btnLogin off, but calling Login still reaches the
        // server, which answers error 2. Eight characters turn the button on.
        Play("login", "type txtEmail ana@school.example", "type txtPwd javajav", "call VerifyInputs");
        Assert.False(On("btnLogin"));
        Assert.Contains("Sign in failed, Error # 2", Do("call Login"));
        Do("type txtPwd javajava", "call VerifyInputs");
        Assert.True(On("btnLogin"));
        Assert.Contains("Loaded scene code2learn", Do("call Login"));
        Assert.Equal(new[] { "1", "ana@school.example", "18050" }, new[] { Connection.id, Connection.email, Connection.groupCode });
        // CancelLogin prints a Yes/No dialog: No stays in the scene and Yes opens settings.
        Assert.Contains("Do you want to cancel login? [Yes] [No]", Play("login", "call CancelLogin"));
        Assert.DoesNotContain("Loaded scene", Do("dialog No"));
        Assert.Contains("Loaded scene settings", Do("call CancelLogin", "dialog Yes"));
    }

    [Fact]
    public void JoinGroupStoresTheClubOfARightLoginAndShowsNotYetForAWrongOne()
    {
        Play("join_group", "call CloseWindows", "type txtEmail ana@school.example", "type txtPwd javajav");
        Assert.False(On("btnLogin"));
        // A wrong eight-character password turns the button on, shows notYetPanel and hides
        // LoadingPanel.
        Do("type txtPwd javajavx", "call Login");
        Assert.True(On("btnLogin"));
        Assert.True(Active("notYetPanel"));
        Assert.False(Active("LoadingPanel"));
        Do("call CloseWindows");
        Assert.False(Active("notYetPanel"));
        var login = Do("type txtPwd javajava", "call Login");
        Assert.Contains("Loaded scene main_menu", login);
        // The password must not appear in anything the right login prints.
        Assert.DoesNotContain("javajava", login);
        // A right login stores the email, club code, student ID and club ID as strings, and sets
        // onLine_now to 1.
        Assert.Equal("ana@school.example 18050 1 1", string.Join(" ", new[] { "txtEmail", "Club_Code", "stud_dataID", "club_ID" }.Select(PlayerPrefs.GetString)));
        Assert.Equal(1, PlayerPrefs.GetInt("onLine_now"));
        Assert.Contains("Loaded scene main_menu", Play("join_group", "call CancelLogin"));
        Assert.Contains("Loaded scene settings", Play("join_group", "key Escape"));
    }

    [Fact]
    public void CheckActivityListsTheClubsActivitiesAgainAndAgainAndChecksOne()
    {
        JoinClub();
        // Waiting 1.1 seconds lets the first list arrive. Clicking item 3 shows notYetPanel.
        Play("CheckActivity", "wait 1.1", "call CloseWarn", "click 3");
        Assert.Equal("Loops : Analytical (1) ", TextOf("2"));
        Assert.True(Active("notYetPanel"));
        Do("call CloseWarn");
        Assert.False(Active("notYetPanel"));
        // Ten more seconds bring another server reply. The panel still has three children, so a
        // new list replaces the old one rather than adding to it.
        Assert.Contains("\"Objects\"", Do("wait 10"));
        Assert.Equal(3, GameObject.Find("ParentPanel").transform.childCount);
        Assert.Contains("Loaded scene Quiz", Do("click 1"));
        // Clicking item 1 opens Quiz and stores that activity's category and act_ID 1.
        Assert.Equal("Remembering", PlayerPrefs.GetString("category"));
        Assert.Equal(1, PlayerPrefs.GetInt("act_ID"));
    }

    [Fact]
    public void AnActivityScoresWordsChoicesAndCodeByCategoryThenItsSingleAttemptIsUsed()
    {
        JoinClub();
        Play("CheckActivity", "wait 1.1", "click 2", "wait 0.1");
        Spell("WHILE");
        Do("call submitQuestion");
        Spell("BRAKE");
        Do("call submitQuestion", "wait 0.1", "call ChoiceD", "call ChoiceB", "wait 0.1", "type input1 for", "type input2 +=", "call submitQuestion");
        Assert.Contains("Loaded scene Result", Do("call NextQuiz", "wait 0.1"));
        Assert.Equal("4", TextOf("Score"));
        // The activity's score of 4 goes only to the category key of its kind, game_Analytical.
        Assert.Equal(new[] { 4, 0 }, new[] { PlayerPrefs.GetInt("game_Analytical"), PlayerPrefs.GetInt("game_Remembering") });
        Assert.Contains("Loaded scene main_menu", Do("call HomePage"));
        // Opening the same activity again shows limitPanel, since it allows one attempt.
        Play("CheckActivity", "wait 1.1", "call CloseWarn", "click 2");
        Assert.True(Active("limitPanel"));
    }

    [Fact]
    public void AChoiceWithTwoRightLettersTurnsEachOffUntilBothAreFound()
    {
        PlayerPrefs.SetInt("act_ID", 1);
        // With two right letters, A is turned off and the question stays. After C, the next
        // question loads with btnA on again and ScoreCustom 1.
        Play("Quiz2", "wait 0.1", "call ChoiceA");
        Assert.False(On("btnA"));
        Assert.Equal("WHICH OF THESE ARE PRIMITIVE TYPES?", TextOf("Label"));
        Do("call ChoiceC");
        Assert.Equal("WHICH METHOD STARTS A JAVA PROGRAM?", TextOf("Label"));
        Assert.True(On("btnA"));
        Assert.Equal(1, PlayerPrefs.GetInt("ScoreCustom"));
    }

    [Fact]
    public void AnActivityGoesPastTheKindsItHasNoQuestionsOfAndScoresEachChoiceOnItsOwn()
    {
        // Activity 3 has no questions of this kind, so Quiz goes straight on to Quiz3 with no
        // exception.
        PlayerPrefs.SetInt("act_ID", 3);
        var output = Play("Quiz", "wait 0.1");
        Assert.Contains("Loaded scene Quiz3", output);
        Assert.DoesNotContain("Exception", output);
        PlayerPrefs.SetInt("act_ID", 4);
        // For activity 4, after B the question stays and btnB stays on. B again, then D, gives
        // ScoreCustom 2.
        Play("Quiz2", "wait 0.1", "call ChoiceB");
        Assert.Equal("WHICH OF THESE ARE LOOPS?", TextOf("Label"));
        Assert.True(On("btnB"));
        Do("call ChoiceB", "call ChoiceD");
        Assert.Equal(2, PlayerPrefs.GetInt("ScoreCustom"));
    }

    [Fact]
    public void LeaderboardsSendThePlayersScoresAndListTheBoardBothWays()
    {
        PlayerPrefs.SetString("fname", "Dee");
        // The "&" in the last name must reach the server intact. The stored player's empty middle
        // name leaves the double space, and 200 ranks first.
        PlayerPrefs.SetString("lname", "Lim & Tan");
        PlayerPrefs.SetInt("FreeMode", 200);
        Play("leaderboards", "wait 0.1", "call DESC");
        Assert.Equal("1.) Dee  Lim & Tan: 200\n2.) Carla M Santos: 150\n3.) Ben A Reyes: 90\n", TextOf("txtScore"));
        Assert.Equal("3.) Ben A Reyes: 90\n2.) Carla M Santos: 150\n1.) Dee  Lim & Tan: 200\n", TextOf("txtScore2"));
        // After DESC, gtxtScore2 is shown and gtxtScore hidden; ASC reverses this.
        Assert.Equal(new[] { false, true }, new[] { Active("gtxtScore"), Active("gtxtScore2") });
        Do("call ASC");
        Assert.Equal(new[] { true, false }, new[] { Active("gtxtScore"), Active("gtxtScore2") });
        Assert.Contains("Loaded scene free_final", Do("call GotoHome"));
        Assert.Contains("Loaded scene free_final", Play("leaderboards", "key Escape"));
    }

    [Fact]
    public void CheckCountFindsTheClubsTenItems()
    {
        Assert.Contains("Good To Know", Play("CheckCount", "wait 0.1"));
    }

    [Fact]
    public void SubmitScoreStoresTheLoggedInStudentsScore()
    {
        // Without a logged-in ID the server answers error 1; with Connection.id set, the score is
        // stored.
        Assert.Contains("Error no: 1", Play("code2learn", "call submitScore"));
        Connection.id = "1";
        Assert.Contains("Data is now submitted to the server", Play("code2learn", "call submitScore"));
    }

    [Fact]
    public void WithTheServerDownTheCallersLogTheErrorAndHideLoading()
    {
        // Port 9 again, so every request below fails. Passing the scene name labels which scene
        // left LoadingPanel showing.
        Environment.SetEnvironmentVariable("CODE2LEARN_SERVER", "http://127.0.0.1:9");
        JoinClub();
        Assert.Contains("There was an error posting the high score", Play("join_group", "call Login"));
        Assert.False(Active("LoadingPanel"));
        foreach (var scene in new[] { "CheckCount", "CheckActivity", "leaderboards", "Quiz", "Quiz2", "Result" })
        {
            var output = Play(scene, "wait 1.1");
            Assert.Contains("There was an error posting the high score", output);
            Assert.DoesNotContain("Exception", output);
            Assert.False(Active("LoadingPanel"), scene);
        }
    }
}
