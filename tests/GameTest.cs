using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a fresh engine, a temporary save folder, a fixed random seed and the host's
/// scene builders registered, as the host does at start.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string SaveDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
    protected readonly List<string> Logs = new List<string>();

    protected GameTest()
    {
        Engine.Reset();
        Directory.CreateDirectory(SaveDir);
        Application.persistentDataPath = SaveDir;
        Engine.Log = Logs.Add;
        UnityEngine.Random.InitState(7);
        Scenes.RegisterAll();
    }

    /// <summary>Every live component of type T in the scene, active or not.</summary>
    protected static IEnumerable<T> All<T>()
    {
        return Engine.Objects().SelectMany(o => o.GetComponents<T>());
    }

    protected static T One<T>() { return All<T>().First(); }

    protected static GameObject Named(string name) { return Engine.Objects().First(o => o.name == name && o.activeInHierarchy); }

    /// <summary>Types each line into the host.</summary>
    protected static void Do(params string[] commands)
    {
        foreach (var c in commands)
            Program.Command(c);
    }

    /// <summary>Starts the game as the host does: the first scene, then a frame.</summary>
    protected static void Start()
    {
        Engine.LoadFirstScene("Main Menu");
        Do("wait 0.1");
    }

    protected static string Scene { get { return SceneManager.GetActiveScene().name; } }

    protected static bool Shown(string name) { return Engine.Objects().Any(o => o.name == name && o.activeInHierarchy); }

    protected static string Text(string name) { return Named(name).GetComponent<Text>().text; }

    protected static bool Interactable(string name) { return Named(name).GetComponent<Button>().interactable; }

    protected static PlayerProfile Profile() { return One<SaveController>().Load<PlayerProfile>(ProfileType.PlayerProfile); }

    /// <summary>Changes the saved profile, as earlier play would have; the next scene loads it.</summary>
    protected static void Edit(Action<PlayerProfile> change)
    {
        var pf = Profile();
        change(pf);
        pf.SaveProfile(One<SaveController>());
    }

    /// <summary>
    /// Holds the stick towards (x, z) for as long as the cat needs, at 3.464 units/s along each axis (6 times
    /// the camera forward's 1/sqrt(3)), then lets go.
    /// </summary>
    protected static void WalkTo(float x, float z)
    {
        var d = new Vector3(x, 0, z) - Named("Player").transform.position;
        float t = Math.Max(Math.Abs(d.x), Math.Abs(d.z)) / 3.464f;
        if (t > 0.05f)
            Do(FormattableString.Invariant($"stick {d.x / 3.464f / t} {d.z / 3.464f / t}"),
                FormattableString.Invariant($"wait {t - 1 / 30f}"), "stick 0 0");
    }

    protected static void AssertShown(bool shown, params string[] names)
    {
        foreach (var n in names)
            Assert.True(shown == Shown(n), n + (shown ? " hidden" : " shown"));
    }

    protected void NoExceptions() { Assert.DoesNotContain(Logs, l => l.StartsWith("[Exception]")); }

    public void Dispose()
    {
        Engine.Reset();
        Engine.Log = Console.WriteLine;
        try { Directory.Delete(SaveDir, true); } catch (IOException) { }
    }
}
