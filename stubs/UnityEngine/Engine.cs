// The host's side of the engine stand-in: the frame loop (Start, Update, due invokes, coroutines, stand-ins' per-frame work), deferred destruction and scene loads, and a reset between runs.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private sealed class PendingInvoke { public MonoBehaviour target; public string method; public float due; }

        private static readonly List<GameObject> s_Objects = new List<GameObject>();
        private static readonly List<PendingInvoke> s_Invokes = new List<PendingInvoke>();
        private static readonly List<Action> s_Later = new List<Action>();
        private static bool s_InFrame;

        /// <summary>Exceptions thrown by game code during frames; Unity logs them and goes on, so does this loop.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        /// <summary>Stand-ins that advance with the frames (tweens) subscribe here; called after coroutines with Time.deltaTime.</summary>
        public static event Action<float> Tick;

        /// <summary>Raised by Reset so that stand-ins clear their own state.</summary>
        public static event Action Resetting;

        internal static void Register(GameObject go) { s_Objects.Add(go); }
        internal static void Unregister(GameObject go) { s_Objects.Remove(go); }
        internal static List<GameObject> Objects() { return new List<GameObject>(s_Objects); }

        /// <summary>Runs now outside a frame, or at the end of the current frame, as Unity defers Destroy and LoadScene.</summary>
        internal static void Later(Action action)
        {
            if (s_InFrame) s_Later.Add(action); else action();
        }

        /// <summary>Runs one frame of the given length in seconds.</summary>
        public static void Frame(float deltaTime = 1f / 60f)
        {
            s_InFrame = true;
            try
            {
                Time.Advance(deltaTime);
                List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
                foreach (GameObject go in Objects())
                    foreach (Component c in go.m_Components.ToArray())
                        if (c is MonoBehaviour mb) behaviours.Add(mb);

                foreach (MonoBehaviour b in behaviours)
                    if (!b.m_Started && Live(b)) { b.m_Started = true; Guard(() => b.Send("Start")); }
                foreach (MonoBehaviour b in behaviours)
                    if (b.m_Started && Live(b)) Guard(() => b.Send("Update"));

                foreach (PendingInvoke inv in System.Linq.Enumerable.OrderBy(s_Invokes.ToArray(), i => i.due))
                {
                    if (inv.due > Time.time || !s_Invokes.Remove(inv) || !inv.target) continue;
                    MethodInfo m = Messages.Find(inv.target.GetType(), inv.method);
                    if (m == null) Debug.LogError("Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.method + " couldn't be called.");
                    else Guard(() => Messages.Call(inv.target, m, null));
                }

                foreach (MonoBehaviour b in behaviours)
                    foreach (Coroutine c in b.m_Coroutines.ToArray())
                        if (!c.m_Done && b && b.gameObject.activeInHierarchy && c.Ready()) Guard(c.Step);

                if (Tick != null) Guard(() => Tick(Time.deltaTime));
                Input.EndFrame();
            }
            finally
            {
                s_InFrame = false;
                List<Action> later = new List<Action>(s_Later);
                s_Later.Clear();
                foreach (Action a in later) a();
            }
        }

        /// <summary>Runs frames of the given length until the given time has passed.</summary>
        public static void Run(float seconds, float deltaTime = 1f / 60f)
        {
            for (float t = 0; t < seconds - 1e-5f; t += deltaTime) Frame(deltaTime);
        }

        /// <summary>Destroys every object and clears time, input, saved prefs and the records of the stand-ins.</summary>
        public static void Reset()
        {
            // OnDisable/OnDestroy may make new objects (singletons created on first use); those go too.
            for (int i = 0; i < 4 && s_Objects.Count > 0; i++)
                foreach (GameObject go in Objects()) if (go.transform.parent == null) go.DestroyNow();
            s_Objects.Clear();
            s_Invokes.Clear();
            s_Later.Clear();
            Errors.Clear();
            Time.Reset();
            Input.EndFrame();
            PlayerPrefs.DeleteAll();
            Application.Reset();
            SceneManagement.SceneManager.Reset();
            Debug.Logs.Clear();
            Resetting?.Invoke();
        }

        private static bool Live(MonoBehaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

        private static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e) { Errors.Add(e); Debug.LogError(e.ToString()); }
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float due)
        {
            s_Invokes.Add(new PendingInvoke { target = target, method = method, due = due });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            s_Invokes.RemoveAll(i => i.target == target && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour target, string method)
        {
            return s_Invokes.Exists(i => i.target == target && i.method == method);
        }
    }
}
