using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the example host as a player would, and reads the scene back.</summary>
public abstract class Game
{
    protected static void Start(string scene, params string[] commands)
    {
        Program.Start(scene);
        Do(commands);
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Command(command);
        }
    }

    protected static GameObject Find(string name) => Engine.Objects.First(g => g.name == name);

    protected static T Get<T>(string name) => Find(name).GetComponent<T>();

    protected static bool Logged(string line) => Engine.log.Contains(line);

    /// <summary>Log lines since the given count, for checking what a step printed.</summary>
    protected static string[] Since(int count) => Engine.log.Skip(count).ToArray();
}
