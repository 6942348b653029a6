/*
 * Sets up each test in isolation and drives the game as a player would. The constructor gives
 * every test a new temporary saves folder, points the server setting at port 9 on the local
 * machine and logs out. Play opens a scene and runs commands in it. Do runs more commands in the
 * scene already open. Both return whatever the game printed meanwhile. Test parallelization is off
 * because these settings are process-wide environment variables and console output.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The shared helper: each test gets its own saves folder and plays through the player.
public abstract class Game
{
    protected Game()
    {
        Environment.SetEnvironmentVariable("CODE2LEARN_SAVES", Path.Combine(Path.GetTempPath(), "code2learn-" + Guid.NewGuid()));
        Environment.SetEnvironmentVariable("CODE2LEARN_SERVER", "http://127.0.0.1:9");
        Connection.LogOut();
    }

    protected static string Play(string scene, params string[] commands)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        Program.Open(scene);
        // The scene's load messages are in the first writer. Do then redirects the console to a
        // new writer, so the result joins the two outputs in order.
        return output + Do(commands);
    }

    // Goes on in the scene that is loaded.
    protected static string Do(params string[] commands)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        foreach (var command in commands)
        {
            Program.Do(command);
        }
        return output.ToString();
    }

    // Clicks the letter buttons (named 0, 1, ...) that spell the word.
    protected static void Spell(string word)
    {
        foreach (var letter in word)
        {
            // Only digit-named buttons that are still interactable are matched, and the first one
            // showing the letter is clicked. If no button matches, First throws and the test
            // fails.
            Do("click " + Engine.Objects.First(o => char.IsDigit(o.name[0]) && o.GetComponent<Button>().interactable && o.GetComponent<Text>().text == letter.ToString()).name);
        }
    }

    protected static string TextOf(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    protected static bool On(string name)
    {
        return GameObject.Find(name).GetComponent<Button>().interactable;
    }

    protected static bool Active(string name)
    {
        return GameObject.Find(name) != null;
    }
}
