using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: an empty scene and a PlayerPrefs folder of its own, as on a fresh install.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected readonly string prefs_folder = Path.Combine(Path.GetTempPath(), "tankprefs-" + Guid.NewGuid().ToString("N"));

    /// <summary>The game's static fields as the program starts: each test starts from them.</summary>
    static readonly List<KeyValuePair<FieldInfo, object>> start_statics = ReadStatics();

    protected SceneTest()
    {
        foreach (var field in start_statics)
            if (!field.Key.IsInitOnly) field.Key.SetValue(null, Copy(field.Value));
        Engine.PrefsFolder = prefs_folder;
        Engine.Reset();
    }

    static List<KeyValuePair<FieldInfo, object>> ReadStatics()
    {
        var fields = new List<KeyValuePair<FieldInfo, object>>();
        foreach (Type type in typeof(PlayInfor).Assembly.GetTypes())
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!field.IsLiteral && !type.ContainsGenericParameters) fields.Add(new KeyValuePair<FieldInfo, object>(field, Copy(field.GetValue(null))));
        return fields;
    }

    /// <summary>Arrays and lists are copied, so that a test's changes to them don't reach the next test.</summary>
    static object Copy(object value)
    {
        if (value is Array array) return array.Clone();
        if (value is IList list && value.GetType().IsGenericType) return Activator.CreateInstance(value.GetType(), list);
        return value;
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
