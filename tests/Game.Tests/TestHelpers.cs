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
        return Screens.Add(name ?? typeof(T).Name, parent, fill);
    }

    /// <summary>
    /// Like Make, and every serialized field still unset gets what a scene would hold: engine and UI components on
    /// child objects, GameObjects, sprites by name, a 0→1 curve, and lists of those with listSize entries.
    /// Game classes are left for the fill to wire.
    /// </summary>
    public static T Auto<T>(string name = null, int listSize = 10, Action<T> fill = null, Transform parent = null) where T : Component
    {
        return Make<T>(name, c =>
        {
            for (Type t = typeof(T); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    object v = f.GetValue(c);
                    if (v is System.Collections.IList list && list.Count == 0 && f.FieldType.IsGenericType && Makes(f.FieldType.GetGenericArguments()[0]))
                        for (int i = 0; i < listSize; i++) list.Add(Part(f.FieldType.GetGenericArguments()[0], f.Name + "_" + i, c.transform));
                    else if (v == null && Makes(f.FieldType)) f.SetValue(c, Part(f.FieldType, f.Name, c.transform));
                }
            fill?.Invoke(c);
        }, parent);
    }

    private static bool Makes(Type type)
    {
        return type == typeof(Sprite) || type == typeof(AnimationCurve) || type == typeof(GameObject)
            || (typeof(Component).IsAssignableFrom(type) && type.Assembly == typeof(GameObject).Assembly);
    }

    private static object Part(Type type, string name, Transform parent)
    {
        if (type == typeof(Sprite)) return new Sprite { name = name };
        if (type == typeof(AnimationCurve)) return AnimationCurve.Linear(0, 0, 1, 1);
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        if (type == typeof(GameObject)) return go;
        if (type == typeof(Transform)) return go.transform;
        return go.AddComponent(type == typeof(Collider2D) ? typeof(BoxCollider2D) : type);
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
