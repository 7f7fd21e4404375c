// Stand-in for Unity's physics as this 2D game uses it: sphere and box trigger colliders overlapping in the
// x-y plane. Each frame, pairs that start or stop overlapping get OnTriggerEnter / OnTriggerExit on both
// objects; OverlapSphere uses the same test.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Tests overlaps only in the x-y plane, ignoring z. Each Simulate sends OnTriggerEnter and
    /// OnTriggerExit to both objects of a pair that starts or stops overlapping. Unlike Unity, it
    /// checks no trigger flag and needs no Rigidbody on either side to send these messages.
    /// </summary>
    public class Collider : Component
    {
        public bool enabled = true;

        internal bool Live()
        {
            if (destroyed || !enabled || !gameObject.activeInHierarchy) return false;
            Rigidbody body = gameObject.rigidbody;
            return body == null || body.detectCollisions;
        }

        /// <summary>The outline in world x-y: a circle (centre, radius) or a polygon of corners.</summary>
        internal virtual Vector2[] Corners() { return null; }
        internal virtual float Radius() { return 0f; }
        internal Vector2 WorldCenter() { Vector3 p = transform.position; return new Vector2(p.x, p.y); }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        /// <summary>
        /// Scales by the larger of the x and y scales only, while Unity takes the largest of all
        /// three axes.
        /// </summary>
        internal override float Radius()
        {
            Vector3 s = transform.lossyScale;
            return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center = Vector3.zero;

        internal override Vector2[] Corners()
        {
            var corners = new Vector2[4];
            float[] sx = { -0.5f, 0.5f, 0.5f, -0.5f }, sy = { -0.5f, -0.5f, 0.5f, 0.5f };
            for (int i = 0; i < 4; i++)
            {
                Vector3 p = transform.TransformPoint(center + new Vector3(size.x * sx[i], size.y * sy[i], 0));
                corners[i] = new Vector2(p.x, p.y);
            }
            return corners;
        }
    }

    public class Rigidbody : Component
    {
        public bool detectCollisions = true;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Clear() { touching.Clear(); }

        static List<Collider> LiveColliders()
        {
            var list = new List<Collider>();
            foreach (GameObject root in Engine.Roots())
                foreach (Collider c in root.GetComponentsInChildren<Collider>())
                    if (c.Live()) list.Add(c);
            return list;
        }

        internal static void Simulate()
        {
            List<Collider> live = LiveColliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                    if (!Related(live[i].transform, live[j].transform) && Overlap(live[i], live[j])) now.Add((live[i], live[j]));
            var entered = new List<(Collider, Collider)>();
            foreach (var pair in now) if (!touching.Contains(pair)) entered.Add(pair);
            var exited = new List<(Collider, Collider)>();
            foreach (var pair in touching) if (!now.Contains(pair) && pair.Item1.Live() && pair.Item2.Live()) exited.Add(pair);
            touching = now;
            foreach (var (a, b) in entered) Tell(a, b, "OnTriggerEnter");
            foreach (var (a, b) in exited) Tell(a, b, "OnTriggerExit");
        }

        static void Tell(Collider a, Collider b, string message)
        {
            if (a.Live() && b.Live()) a.gameObject.SendMessage(message, b, SendMessageOptions.DontRequireReceiver);
            if (a.Live() && b.Live()) b.gameObject.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
        }

        static bool Related(Transform a, Transform b)
        {
            for (Transform t = a; t != null; t = t.parent) if (t == b) return true;
            for (Transform t = b; t != null; t = t.parent) if (t == a) return true;
            return false;
        }

        /// <summary>
        /// Tests a circle in x-y rather than a sphere, so position.z and every collider's z are
        /// ignored, unlike Unity.
        /// </summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            var hits = new List<Collider>();
            foreach (Collider c in LiveColliders())
                if (CircleHits(new Vector2(position.x, position.y), radius, c)) hits.Add(c);
            return hits.ToArray();
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector2[] pa = a.Corners(), pb = b.Corners();
            if (pa == null) return CircleHits(a.WorldCenter(), a.Radius(), b);
            if (pb == null) return CircleHits(b.WorldCenter(), b.Radius(), a);
            return !Separated(pa, pb) && !Separated(pb, pa);
        }

        static bool CircleHits(Vector2 c, float r, Collider other)
        {
            Vector2[] poly = other.Corners();
            if (poly == null) return (c - other.WorldCenter()).magnitude < r + other.Radius();
            if (Inside(c, poly)) return true;
            for (int i = 0; i < poly.Length; i++)
                if (SegmentDistance(c, poly[i], poly[(i + 1) % poly.Length]) < r) return true;
            return false;
        }

        static bool Inside(Vector2 p, Vector2[] poly)
        {
            bool inside = false;
            for (int i = 0, j = poly.Length - 1; i < poly.Length; j = i++)
                if ((poly[i].y > p.y) != (poly[j].y > p.y) && p.x < (poly[j].x - poly[i].x) * (p.y - poly[i].y) / (poly[j].y - poly[i].y) + poly[i].x)
                    inside = !inside;
            return inside;
        }

        static float SegmentDistance(Vector2 p, Vector2 a, Vector2 b)
        {
            Vector2 ab = b - a;
            float len = ab.x * ab.x + ab.y * ab.y;
            float t = len == 0 ? 0 : Mathf.Clamp01(((p.x - a.x) * ab.x + (p.y - a.y) * ab.y) / len);
            return (p - (a + ab * t)).magnitude;
        }

        /// <summary>True when an edge normal of the first polygon separates the two.</summary>
        static bool Separated(Vector2[] a, Vector2[] b)
        {
            for (int i = 0; i < a.Length; i++)
            {
                Vector2 e = a[(i + 1) % a.Length] - a[i];
                Vector2 n = new Vector2(-e.y, e.x);
                float minA = float.MaxValue, maxA = float.MinValue, minB = float.MaxValue, maxB = float.MinValue;
                foreach (Vector2 p in a) { float d = p.x * n.x + p.y * n.y; minA = Mathf.Min(minA, d); maxA = Mathf.Max(maxA, d); }
                foreach (Vector2 p in b) { float d = p.x * n.x + p.y * n.y; minB = Mathf.Min(minB, d); maxB = Mathf.Max(maxB, d); }
                if (maxA < minB || maxB < minA) return true;
            }
            return false;
        }
    }
}
