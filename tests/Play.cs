using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scenes through the host's own commands; the scripts and the engine keep static state,
/// so each test starts from a seed and a fresh menu.
/// </summary>
public abstract class Play
{
    protected Play()
    {
        UnityEngine.Random.InitState(7);
        Menu.levelArrived = 0;
        Application.quitRequested = false;
        Scenes.Register();
    }

    /// <summary>
    /// Runs the commands and returns what the game printed.
    /// </summary>
    protected static string Run(params string[] commands)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        foreach (string command in commands)
        {
            Program.Run(command);
        }
        return output.ToString();
    }

    protected static GameObject Find(string name) => Engine.objects.First(o => o.name == name);

    protected static T Get<T>(string name) => Find(name).GetComponent<T>();

    protected static Vector3 Where(string name) => Find(name).transform.position;

    /// <summary>
    /// Runs frames until the condition holds on the game and what it printed, for at most the given seconds;
    /// returns what it printed.
    /// </summary>
    protected static string WaitUntil(Func<string, bool> condition, float seconds = 20)
    {
        string output = "";
        for (float t = 0; t < seconds && !condition(output); t += Time.deltaTime)
        {
            output += Run("wait 0.02");
        }
        Assert.True(condition(output));
        return output;
    }
}
