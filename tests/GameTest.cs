using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Each test launches the game through the start as a new process would: the engine, the game's statics,
/// PlayerPrefs (a new data folder) and Random afresh. What the game prints is kept in log.
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter log = new StringWriter();
    protected readonly string data = Path.Combine(Path.GetTempPath(), "tworunner-test-" + Guid.NewGuid().ToString("N"));
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        Console.SetOut(log);
        Engine.Reset(data);
    }

    protected void Launch(string appListUrl = null)
    {
        // A new process starts with the game's static values cleared (its static references point at objects that
        // Engine.Reset destroyed, which compare equal to null).
        foreach (Type t in typeof(GameManager).Assembly.GetTypes())
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsLiteral && !f.IsInitOnly && f.FieldType.IsValueType) f.SetValue(null, Activator.CreateInstance(f.FieldType));
        Game.Boot(data, appListUrl ?? "file://" + data + "/no-server/");
    }

    protected void Run(params string[] commands)
    {
        foreach (string c in commands) Game.Execute(c, log);
    }

    protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

    public void Dispose()
    {
        Console.SetOut(console);
        if (Directory.Exists(data)) Directory.Delete(data, true);
    }
}
