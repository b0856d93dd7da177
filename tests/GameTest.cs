using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Each test launches the game through the start as a new process would: the engine, the game's statics,
/// PlayerPrefs (a new data folder) and Random afresh. What the game prints is kept in log. Unless a test class asks
/// for a first launch, the tutorial is stored as seen, so the runners start at x 0.
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter log = new StringWriter();
    protected readonly string data = Path.Combine(Path.GetTempPath(), "tworunner-test-" + Guid.NewGuid().ToString("N"));
    readonly TextWriter console = Console.Out;

    protected GameTest(bool firstLaunch = false)
    {
        Console.SetOut(log);
        Engine.Reset(data);
        if (!firstLaunch) PlayerPrefs.SetString("tutorial", "dontshow");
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

    protected static PlayerState Players { get { return PlayerState.instance_; } }

    /// Runs frames until the game state is reached (or the frames run out); true when reached.
    protected bool RunUntil(GameManager.GameStateManager state, int maxFrames = 6000)
    {
        for (int f = 0; f < maxFrames && GameManager.GameState != state; f++) Engine.Frame();
        return GameManager.GameState == state;
    }

    /// Runs frames until blue has run to x (or the frames run out).
    protected void RunTo(float x, int maxFrames = 12000)
    {
        for (int f = 0; f < maxFrames && Players.blueTransform.position.x < x; f++) Engine.Frame();
    }

    protected static ContainerID Template { get { return LevelBuilder.instance_.easyContainerList[0].GetComponent<ContainerID>(); } }

    /// A spike placed as ContainerID places one: under the Base of the level's last container.
    protected static void Spike(float x, float y)
    {
        Transform level = LevelBuilder.instance_.transform;
        GameObject spike = Template.blueSpikePrefab.Spawn(new Vector3(x, y), Quaternion.identity);
        spike.transform.parent = level.GetChild(level.childCount - 1).Find("Base");
    }

    protected static void SpikeAhead(float dx, float y) { Spike(Players.blueTransform.position.x + dx, y); }

    /// Leaves only the red side's hazards in every container, so blue, running on top, never dies.
    protected static void ClearBlueSide()
    {
        LevelBuilder b = LevelBuilder.instance_;
        foreach (List<GameObject> list in new[] { b.veryEasyStartContainerList, b.startContainerList, b.easyContainerList,
            b.moderateContainerList, b.hardContainerList, b.breakContainerList })
            foreach (GameObject container in list)
                foreach (FieldInfo f in typeof(ContainerID).GetFields())
                    if (f.FieldType == typeof(List<Vector3>) && f.Name != "CoinPosList")
                        ((List<Vector3>)f.GetValue(container.GetComponent<ContainerID>())).RemoveAll(p => p.y >= 0f);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        if (Directory.Exists(data)) Directory.Delete(data, true);
        Assert.True(Engine.ExceptionCount == 0, log.ToString());
    }
}
