using System;
using System.IO;
using UnityEngine;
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
        foreach (var command in commands)
        {
            Program.Do(command);
        }
        return output.ToString();
    }
}
