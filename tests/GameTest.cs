using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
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

    protected void NoExceptions() { Assert.DoesNotContain(Logs, l => l.StartsWith("[Exception]")); }

    public void Dispose()
    {
        Engine.Reset();
        Engine.Log = Console.WriteLine;
        try { Directory.Delete(SaveDir, true); } catch (IOException) { }
    }
}
