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
    /// Holds the stick towards (x, z) for as long as the cat needs, at up to 6 units/s along the camera's
    /// flat forward f and its right (f.z, 0, -f.x), then lets go.
    /// </summary>
    protected static void WalkTo(float x, float z)
    {
        var d = new Vector3(x, 0, z) - Named("Player").transform.position;
        var c = Camera.main.transform.forward;
        var f = new Vector3(c.x, 0, c.z).normalized;
        float sx = d.x * f.z - d.z * f.x, sz = d.x * f.x + d.z * f.z;
        float t = Math.Max(Math.Abs(sx), Math.Abs(sz)) / 6;
        if (t > 0.05f)
            Do(FormattableString.Invariant($"stick {sx / 6 / t} {sz / 6 / t}"),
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
