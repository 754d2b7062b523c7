// Stand-in for Unity's Time, Input, Screen and Camera: game time advanced by the host's frames, pointer and keys set by the host, and an orthographic camera over a fixed screen.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale = 1f;

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            realtimeSinceStartup += dt;
            frameCount++;
        }

        internal static void Reset()
        {
            deltaTime = time = unscaledDeltaTime = realtimeSinceStartup = 0f;
            frameCount = 0;
            timeScale = 1f;
        }
    }

    public enum KeyCode { None = 0, Escape = 27 }

    /// <summary>Pointer and keys as the host sets them; "down" and "up" hold for the next frame only.</summary>
    public static class Input
    {
        private static readonly HashSet<int> s_Down = new HashSet<int>(), s_Up = new HashSet<int>(), s_Held = new HashSet<int>();
        private static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition;

        public static bool GetMouseButtonDown(int button) { return s_Down.Contains(button); }
        public static bool GetMouseButtonUp(int button) { return s_Up.Contains(button); }
        public static bool GetMouseButton(int button) { return s_Held.Contains(button); }
        public static bool GetKeyDown(KeyCode key) { return s_KeysDown.Contains(key); }

        /// <summary>Host: the pointer goes down at a screen position (pixels) this frame.</summary>
        public static void PressMouse(float x, float y, int button = 0)
        {
            mousePosition = new Vector3(x, y, 0);
            s_Down.Add(button); s_Held.Add(button);
        }

        /// <summary>Host: the pointer is released at a screen position this frame.</summary>
        public static void ReleaseMouse(float x, float y, int button = 0)
        {
            mousePosition = new Vector3(x, y, 0);
            s_Up.Add(button); s_Held.Remove(button);
        }

        /// <summary>Host: a key is pressed this frame.</summary>
        public static void PressKey(KeyCode key) { s_KeysDown.Add(key); }

        internal static void EndFrame()
        {
            s_Down.Clear(); s_Up.Clear(); s_KeysDown.Clear();
        }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;

        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.Objects())
                    if (go.activeInHierarchy && go.tag == "MainCamera")
                    {
                        Camera c = go.GetComponent<Camera>();
                        if (c != null && c.enabled) return c;
                    }
                return null;
            }
        }

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2f - 1f) * orthographicSize * aspect,
                               c.y + (p.y / Screen.height * 2f - 1f) * orthographicSize,
                               c.z + p.z);
        }
    }
}
