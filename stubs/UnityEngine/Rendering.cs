// Stand-in for Unity's Animator (triggers, bools and states recorded; animation events are the host's to call by name), SpriteRenderer and Sprite (blank placeholders with names), AudioSource and AudioClip (play state recorded), Resources and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        /// <summary>Host: every trigger set, in order.</summary>
        public readonly List<string> Triggers = new List<string>();
        private readonly Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();

        public void SetTrigger(string name) { Triggers.Add(name); }
        public void SetBool(string name, bool value) { m_Bools[name] = value; }
        public bool GetBool(string name) { return m_Bools.TryGetValue(name, out bool b) && b; }
    }

    public class Sprite : Object
    {
        public Rect textureRect = new Rect(0, 0, 100, 100);
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        /// <summary>Host: every clip started on this source, in order.</summary>
        public readonly List<string> Played = new List<string>();

        public void Play() { isPlaying = clip != null; if (clip != null) Played.Add(clip.name); }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip oneShot) { if (oneShot != null) Played.Add(oneShot.name); }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>Loads from the Resources folder beside the program: text files as TextAsset; sprites and clips, whose art is missing, as blank placeholders named after the path.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type type)
        {
            string shortName = path.Substring(path.LastIndexOf('/') + 1);
            if (type == typeof(Sprite)) return new Sprite { name = shortName };
            if (type == typeof(AudioClip)) return new AudioClip { name = shortName };
            if (type != typeof(TextAsset) && type != typeof(Object)) return null;
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            foreach (string file in Directory.GetFiles(dir, shortName + ".*"))
                return new TextAsset { name = shortName, text = File.ReadAllText(file) };
            return null;
        }
    }
}
