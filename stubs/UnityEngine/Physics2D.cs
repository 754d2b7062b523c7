// Stand-in for Unity's 2D physics queries: enabled box colliders on active objects, and Raycast as a point query that returns the collider under the point.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        internal virtual bool OverlapPoint(Vector2 p) { return false; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        public Vector2 offset;

        internal override bool OverlapPoint(Vector2 p)
        {
            Vector3 s = transform.lossyScale;
            Vector3 c = transform.position;
            float cx = c.x + offset.x * s.x, cy = c.y + offset.y * s.y;
            return Mathf.Abs(p.x - cx) <= Mathf.Abs(size.x * s.x) / 2f && Mathf.Abs(p.y - cy) <= Mathf.Abs(size.y * s.y) / 2f;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
    }

    public static class LayerMask
    {
        private static readonly string[] s_Names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        public static int NameToLayer(string layerName) { return System.Array.IndexOf(s_Names, layerName); }
    }

    public static class Physics2D
    {
        /// <summary>The collider under the origin; of several, the one nearest the camera (lowest z), then the latest made.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity)
        {
            Collider2D best = null;
            foreach (GameObject go in Engine.Objects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Collider2D c in go.GetComponents<Collider2D>())
                    if (c.enabled && c.OverlapPoint(origin) && (best == null || c.transform.position.z <= best.transform.position.z))
                        best = c;
            }
            return new RaycastHit2D { collider = best, point = origin };
        }
    }
}
