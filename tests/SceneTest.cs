using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: an empty scene and a PlayerPrefs folder of its own, as on a fresh install.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected readonly string prefs_folder = Path.Combine(Path.GetTempPath(), "tankprefs-" + Guid.NewGuid().ToString("N"));

    protected SceneTest()
    {
        Engine.PrefsFolder = prefs_folder;
        Engine.Reset();
    }

    /// <summary>The program starts again over the same PlayerPrefs file.</summary>
    protected static void Restart()
    {
        Engine.Reset();
    }

    /// <summary>An object in the scene with one component, under a parent if given.</summary>
    protected static T Make<T>(string name, GameObject parent = null) where T : Component
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        return go.AddComponent<T>();
    }

    public void Dispose()
    {
        Engine.Reset();
        if (Directory.Exists(prefs_folder)) Directory.Delete(prefs_folder, true);
    }
}
