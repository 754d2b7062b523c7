// Stand-in for Unity's GameObject: components, hierarchy activity, tags and layers, messages by name, and lookup of active objects.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_DontDestroyOnLoad;
        private bool m_ActiveSelf = true;

        /// <summary>
        /// Any string is accepted as a tag here, whereas Unity throws when a tag not defined in the
        /// project is set.
        /// </summary>
        public string tag = "Untagged";
        /// <summary>
        /// No range check here, whereas Unity allows only layers 0 to 31 and logs an error for
        /// others.
        /// </summary>
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            Engine.Register(this);
            AddComponentInternal(new Transform());
        }

        public Transform transform { get { return (Transform)m_Components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get { return !m_Destroyed && m_ActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value || m_Destroyed) return;
            bool wasActive = activeInHierarchy;
            m_ActiveSelf = value;
            if (activeInHierarchy != wasActive) HierarchyActivityChanged(!wasActive);
        }

        // Unity's order: Awake then OnEnable on each newly active object, OnDisable on each newly inactive one.
        internal void HierarchyActivityChanged(bool nowActive)
        {
            foreach (Component c in m_Components.ToArray())
            {
                if (!(c is Behaviour b)) continue;
                if (nowActive) { b.AwakeIfNeeded(); if (b.enabled && !c.m_Destroyed) b.Send("OnEnable"); }
                else { if (b.enabled && b.m_Awoken) b.Send("OnDisable"); if (b is MonoBehaviour mb) mb.StopAllCoroutines(); }
            }
            foreach (Transform child in transform.Children())
                if (child.gameObject.m_ActiveSelf) child.gameObject.HierarchyActivityChanged(nowActive);
        }

        public Component AddComponent(Type type)
        {
            // An abstract or non-component type throws here, whereas Unity logs an error and
            // returns null.
            Component c = (Component)Activator.CreateInstance(type, true);
            return AddComponentInternal(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        private Component AddComponentInternal(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
            if (c is Behaviour b && activeInHierarchy)
            {
                b.AwakeIfNeeded();
                if (b.enabled && !c.m_Destroyed && activeInHierarchy) b.Send("OnEnable");
            }
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in m_Components) if (!c.m_Destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }


        public bool CompareTag(string _tag) { return tag == _tag; }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

        // Every MonoBehaviour on this object that has the method receives it, private methods too.
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (Component c in m_Components.ToArray())
            {
                if (c.m_Destroyed || !(c is MonoBehaviour)) continue;
                MethodInfo m = Messages.Find(c.GetType(), methodName);
                if (m == null) continue;
                received = true;
                Messages.Call(c, m, value);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.Objects())
            {
                if (!go.activeInHierarchy) continue;
                if (name.Contains("/") ? ("/" + go.transform.Path()).EndsWith("/" + name.TrimStart('/')) : go.name == name) return go;
            }
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            // A tag not defined in the project gives null in this stub, unlike Unity, which
            // throws; CompareTag above likewise only compares strings, where Unity logs an error
            // for such a tag.
            foreach (GameObject go in Engine.Objects()) if (go.activeInHierarchy && go.tag == tag) return go;
            return null;
        }

        internal void DestroyNow()
        {
            if (m_Destroyed) return;
            foreach (Transform child in transform.Children()) child.gameObject.DestroyNow();
            bool wasActive = activeInHierarchy;
            foreach (Component c in m_Components.ToArray())
            {
                if (c is Behaviour b)
                {
                    if (wasActive && b.enabled && b.m_Awoken) b.Send("OnDisable");
                    if (b.m_Awoken) b.Send("OnDestroy");
                    if (b is MonoBehaviour mb) mb.StopAll();
                }
                c.m_Destroyed = true;
            }
            m_Destroyed = true;
            if (transform.parent != null) transform.parent.RemoveChild(transform);
            Engine.Unregister(this);
        }
    }

    /// <summary>Finds and calls message methods by name, as Unity does, walking base classes for private ones.</summary>
    internal static class Messages
    {
        private static readonly Dictionary<(Type, string), MethodInfo> s_Cache = new Dictionary<(Type, string), MethodInfo>();

        public static MethodInfo Find(Type type, string name)
        {
            if (s_Cache.TryGetValue((type, name), out MethodInfo found)) return found;
            MethodInfo result = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && result == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1) { result = m; if (m.GetParameters().Length == 0) break; }
            s_Cache[(type, name)] = result;
            return result;
        }

        public static object Call(object target, MethodInfo m, object value)
        {
            try
            {
                return m.GetParameters().Length == 0 ? m.Invoke(target, null) : m.Invoke(target, new[] { value });
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }
}
