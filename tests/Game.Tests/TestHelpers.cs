using System;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is one process-wide world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the engine's part for a test: a fresh world, objects made as a scene would hold them, fields filled as the inspector would, and frames.</summary>
public static class TestHelpers
{
    /// <summary>Destroys every object, clears prefs, time and records, and forgets the game's process-wide state.</summary>
    public static void Reset()
    {
        Engine.Reset();
        typeof(COMMON.Common).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        UserData.ClearHandler();
        UserData.LoadData();
    }

    /// <summary>A new object holding T. The fill runs before Awake, as the inspector's values are in place before it in Unity.</summary>
    public static T Make<T>(string name = null, Action<T> fill = null, Transform parent = null) where T : Component
    {
        GameObject go = new GameObject(name ?? typeof(T).Name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.SetActive(false);
        T c = go.AddComponent<T>();
        fill?.Invoke(c);
        go.SetActive(true);
        return c;
    }

    /// <summary>Sets a field by name, private or inherited, as the inspector does.</summary>
    public static T Set<T>(this T target, string field, object value)
    {
        Field(target.GetType(), field).SetValue(target, value);
        return target;
    }

    public static V Get<V>(object target, string field) { return (V)Field(target.GetType(), field).GetValue(target); }

    private static FieldInfo Field(Type type, string field)
    {
        for (Type t = type; t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            if (f != null) return f;
        }
        throw new MissingFieldException(type.Name, field);
    }

    /// <summary>Runs frames for the given time and fails on any exception the game threw in them.</summary>
    public static void Run(float seconds, float deltaTime = 1f / 60f)
    {
        Engine.Run(seconds, deltaTime);
        if (Engine.Errors.Count > 0) throw new Exception("Game code threw during frames", Engine.Errors[0]);
    }
}
