// Stand-in for Unity's PlayerPrefs (in memory for the life of the process), Application (version, reachability as the host sets it, OpenURL and Quit recorded), Debug (recorded) and SceneManager (records the requested scene, destroys what is not kept, raises sceneLoaded).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();

        public static void SetString(string key, string value) { s_Values[key] = value; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return s_Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { s_Values[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) { return s_Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetFloat(string key, float value) { s_Values[key] = value; }
        public static float GetFloat(string key, float defaultValue = 0f) { return s_Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static bool HasKey(string key) { return s_Values.ContainsKey(key); }
        public static void DeleteKey(string key) { s_Values.Remove(key); }
        public static void DeleteAll() { s_Values.Clear(); }
        public static void Save() { }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static string version = "1.0";
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>Host: every URL the game opened, in order.</summary>
        public static readonly List<string> OpenedURLs = new List<string>();
        /// <summary>Host: how many times the game asked to quit.</summary>
        public static int QuitCount { get; private set; }
        public static event Action quitting;

        public static void OpenURL(string url) { OpenedURLs.Add(url); }

        public static void Quit()
        {
            QuitCount++;
            quitting?.Invoke();
        }

        internal static void Reset()
        {
            OpenedURLs.Clear();
            QuitCount = 0;
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }
    }

    public static class Debug
    {
        /// <summary>Host: every message logged, errors prefixed with "Error: " and warnings with "Warning: ".</summary>
        public static readonly List<string> Logs = new List<string>();

        public static void Log(object message) { Logs.Add(message == null ? "Null" : message.ToString()); }
        public static void LogWarning(object message) { Logs.Add("Warning: " + message); }
        public static void LogError(object message) { Logs.Add("Error: " + message); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        private static Scene s_Active = new Scene { name = "" };

        /// <summary>Host: every scene the game asked for, in order.</summary>
        public static readonly List<string> Requested = new List<string>();

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return s_Active; }

        /// <summary>Records the request; at the end of the frame destroys every object not kept with DontDestroyOnLoad and raises sceneLoaded.
        /// Scenes are not written here: the host builds the next screen if it wants to.</summary>
        public static void LoadScene(string sceneName)
        {
            Requested.Add(sceneName);
            Engine.Later(() =>
            {
                foreach (GameObject go in Engine.Objects())
                    if (go && go.transform.parent == null && !go.m_DontDestroyOnLoad) go.DestroyNow();
                s_Active = new Scene { name = sceneName };
                sceneLoaded?.Invoke(s_Active, LoadSceneMode.Single);
            });
        }

        internal static void Reset()
        {
            Requested.Clear();
            s_Active = new Scene { name = "" };
        }
    }
}
