using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The engine and the game's singletons are global, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as the start does, with a save folder of its own, and types commands.
public abstract class Game : IDisposable
{
    protected readonly List<string> output = new List<string>();
    readonly string saveFolder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    protected Game()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", saveFolder);
        Engine.Reset();
        Host.output = output.Add;
        Host.Start();
    }

    // Runs the commands and gives back what they printed.
    protected List<string> Run(params string[] commands)
    {
        output.Clear();
        foreach (var command in commands) Host.Execute(command);
        return new List<string>(output);
    }

    protected static T Get<T>(string objectName) where T : Component => GameObject.Find(objectName).GetComponent<T>();

    public void Dispose()
    {
        if (Directory.Exists(saveFolder)) Directory.Delete(saveFolder, true);
    }
}
