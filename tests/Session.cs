using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts keep state in static fields, as in the engine: one program at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The program as a user starts it: the scene that the start builds, run by the player.</summary>
public class Session
{
    public static readonly string[] LogIn = { "click enterBtn", "click loginBtn" };

    public readonly StringWriter Output = new();
    readonly GameObject root = Program.BuildScene();
    readonly Player player;

    public Session(params string[] commands)
    {
        player = new Player(root, Output);
        Do(commands);
    }

    /// <summary>Runs the commands and returns what `show` prints then; a script's exception fails the test.</summary>
    public string Do(params string[] commands)
    {
        foreach (string command in commands) player.Do(command);
        Assert.Empty(player.Exceptions);
        return player.Show();
    }

    /// <summary>The player reading the commands as typed input; returns what it printed.</summary>
    public string Run(string input)
    {
        player.Run(new StringReader(input));
        return Output.ToString();
    }

    /// <summary>The line `show` prints for the object at parent/name, or null while it is not shown.</summary>
    public string Line(string path) => Do().Split('\n').FirstOrDefault(l => l.StartsWith(path + " "));

    public string Text(string path) => Line(path)?.Split('"')[1];

    public string Status => Text("topPanel/status");

    public bool Shown(string path) => Line(path) != null;

    public bool Enabled(string path) => !Line(path).EndsWith(" disabled");

    public T Get<T>(string path) where T : class => Player.Find(root, path).GetComponent<T>();

    /// <summary>Presses Back once for each status, checking the status after each press.</summary>
    public void Back(params string[] statuses)
    {
        foreach (string status in statuses)
        {
            Do("click backBtn");
            Assert.Equal(status, Status);
        }
    }
}
