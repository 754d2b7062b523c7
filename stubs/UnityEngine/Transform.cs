// Stand-in for Unity's Transform: parent and children, local and world position (2D rotation about z and scale), scale and Euler angles.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        private Transform m_Parent;
        private readonly List<Transform> m_Children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value); }
        }

        public Transform root { get { return m_Parent == null ? this : m_Parent.root; } }
        public int childCount { get { return m_Children.Count; } }
        public Transform GetChild(int index) { return m_Children[index]; }
        internal List<Transform> Children() { return new List<Transform>(m_Children); }
        internal void RemoveChild(Transform child) { m_Children.Remove(child); }
        public IEnumerator GetEnumerator() { return Children().GetEnumerator(); }

        internal string Path() { return m_Parent == null ? name : m_Parent.Path() + "/" + name; }

        public Transform Find(string n)
        {
            string[] parts = n.Split('/');
            Transform t = this;
            foreach (string part in parts)
            {
                Transform next = null;
                foreach (Transform c in t.m_Children) if (c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public Vector3 lossyScale
        {
            get { return m_Parent == null ? localScale : Vector3.Scale(m_Parent.lossyScale, localScale); }
        }

        public Vector3 eulerAngles
        {
            get { return m_Parent == null ? localEulerAngles : m_Parent.eulerAngles + localEulerAngles; }
            set { localEulerAngles = m_Parent == null ? value : value - m_Parent.eulerAngles; }
        }

        public Vector3 position
        {
            get { return m_Parent == null ? localPosition : m_Parent.TransformPoint(localPosition); }
            set { localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 s = Vector3.Scale(lossyScale, p);
            // This stub uses only the z angle, and eulerAngles just sums the local angles up the
            // parents, whereas Unity's Transform applies each ancestor's full 3D rotation.
            float a = eulerAngles.z * Mathf.Deg2Rad;
            Vector3 r = new Vector3(s.x * Mathf.Cos(a) - s.y * Mathf.Sin(a), s.x * Mathf.Sin(a) + s.y * Mathf.Cos(a), s.z);
            return position + r;
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 d = p - position;
            float a = -eulerAngles.z * Mathf.Deg2Rad;
            Vector3 r = new Vector3(d.x * Mathf.Cos(a) - d.y * Mathf.Sin(a), d.x * Mathf.Sin(a) + d.y * Mathf.Cos(a), d.z);
            Vector3 s = lossyScale;
            return new Vector3(s.x == 0 ? 0 : r.x / s.x, s.y == 0 ? 0 : r.y / s.y, s.z == 0 ? 0 : r.z / s.z);
        }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == m_Parent) return;
            Vector3 world = position;
            bool wasActive = gameObject.activeInHierarchy;
            if (m_Parent != null) m_Parent.m_Children.Remove(this);
            m_Parent = p;
            if (p != null) p.m_Children.Add(this);
            // This stub keeps only the world position, whereas Unity's SetParent with
            // worldPositionStays true also keeps the world rotation and scale by adjusting the
            // local ones.
            if (worldPositionStays) position = world;
            if (gameObject.activeInHierarchy != wasActive) gameObject.HierarchyActivityChanged(!wasActive);
        }

    }
}
