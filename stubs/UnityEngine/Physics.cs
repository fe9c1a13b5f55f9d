// Stand-in for Unity's physics (Collider, BoxCollider, SphereCollider, CharacterController, Rigidbody, Physics,
// RaycastHit, Collision). No gravity and no pushing apart: it only finds rays and contacts.
// Written here from the game's calls; not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;
        [NonSerialized] internal int id;

        // The shape in the world: a box (center, axes, half sizes) or a capsule (segment a-b, radius; a sphere when a == b).
        internal virtual bool IsBox => false;
        internal virtual void Box(out Vector3 c, out Vector3[] axes, out Vector3 half) { throw new NotSupportedException(); }
        internal virtual void Capsule(out Vector3 a, out Vector3 b, out float r) { throw new NotSupportedException(); }

        internal bool Live => !destroyed && enabled && go != null && go.inScene && go.activeInHierarchy;

        internal void Bounds(out Vector3 min, out Vector3 max)
        {
            if (IsBox)
            {
                Box(out var c, out var ax, out var h);
                var e = new Vector3();
                for (int i = 0; i < 3; i++)
                    e[i] = Math.Abs(ax[0][i]) * h.x + Math.Abs(ax[1][i]) * h.y + Math.Abs(ax[2][i]) * h.z;
                min = c - e; max = c + e;
            }
            else
            {
                Capsule(out var a, out var b, out var r);
                var rr = new Vector3(r, r, r);
                min = new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z)) - rr;
                max = new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z)) + rr;
            }
        }

        internal float Distance(Vector3 p)
        {
            if (IsBox)
            {
                Box(out var c, out var ax, out var h);
                Vector3 d = p - c, q = new Vector3();
                for (int i = 0; i < 3; i++)
                {
                    float l = Vector3.Dot(d, ax[i]);
                    q[i] = Math.Max(Math.Abs(l) - h[i], 0);
                }
                return q.magnitude;
            }
            Capsule(out var a, out var b, out var r);
            return Vector3.Distance(p, Physics.ClosestOnSegment(a, b, p)) - r;
        }

        internal bool Contains(Vector3 p) => Distance(p) <= 0;

        internal bool Ray(Vector3 o, Vector3 d, out float t)
        {
            t = float.MaxValue;
            if (IsBox)
            {
                Box(out var c, out var ax, out var h);
                float tmin = float.MinValue, tmax = float.MaxValue;
                Vector3 rel = o - c;
                for (int i = 0; i < 3; i++)
                {
                    float e = Vector3.Dot(rel, ax[i]), f = Vector3.Dot(d, ax[i]);
                    if (Math.Abs(f) < 1e-9f) { if (Math.Abs(e) > h[i]) return false; continue; }
                    float t1 = (-h[i] - e) / f, t2 = (h[i] - e) / f;
                    if (t1 > t2) (t1, t2) = (t2, t1);
                    tmin = Math.Max(tmin, t1); tmax = Math.Min(tmax, t2);
                    if (tmin > tmax) return false;
                }
                if (tmin < 0) return false;
                t = tmin;
                return true;
            }
            Capsule(out var a, out var b, out var r);
            bool hit = false;
            if (Physics.RaySphere(o, d, a, r, out float ta)) { t = ta; hit = true; }
            if (Physics.RaySphere(o, d, b, r, out float tb) && tb < t) { t = tb; hit = true; }
            Vector3 axis = b - a;
            float len = axis.magnitude;
            if (len > 1e-6f)
            {
                Vector3 u = axis / len, w = o - a;
                Vector3 dp = d - u * Vector3.Dot(d, u), wp = w - u * Vector3.Dot(w, u);
                float qa = Vector3.Dot(dp, dp), qb = 2 * Vector3.Dot(dp, wp), qc = Vector3.Dot(wp, wp) - r * r;
                float disc = qb * qb - 4 * qa * qc;
                if (qa > 1e-9f && disc >= 0)
                {
                    float tc = (-qb - (float)Math.Sqrt(disc)) / (2 * qa);
                    float along = Vector3.Dot(w + d * tc, u);
                    if (tc >= 0 && along >= 0 && along <= len && tc < t) { t = tc; hit = true; }
                }
            }
            return hit;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override bool IsBox => true;
        internal override void Box(out Vector3 c, out Vector3[] axes, out Vector3 half)
        {
            Transform t = transform;
            Quaternion q = t.rotation;
            c = t.TransformPoint(center);
            axes = new[] { q * Vector3.right, q * Vector3.up, q * Vector3.forward };
            Vector3 s = t.lossyScale;
            half = new Vector3(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2, Math.Abs(size.z * s.z) / 2);
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal override void Capsule(out Vector3 a, out Vector3 b, out float r)
        {
            Vector3 s = transform.lossyScale;
            a = b = transform.TransformPoint(center);
            r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
        }
    }

    public class CharacterController : Collider
    {
        public float height = 2;
        public float radius = 0.5f;
        public Vector3 center;
        internal override void Capsule(out Vector3 a, out Vector3 b, out float r)
        {
            Vector3 s = transform.lossyScale, c = transform.TransformPoint(center);
            r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.z));
            float half = Math.Max(height * Math.Abs(s.y) / 2 - r, 0);
            a = c - Vector3.up * half;
            b = c + Vector3.up * half;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        /// <summary>
        /// Adds force times Time.deltaTime straight to the velocity and takes no mass into account.
        /// Unity's default ForceMode.Force divides by the body's mass and applies over the fixed
        /// time step.
        /// </summary>
        public void AddForce(Vector3 force) => velocity += force * Time.deltaTime;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        /// <summary>
        /// This stub always gives the collider's own transform. Unity gives the transform of the
        /// attached Rigidbody when the hit collider has one.
        /// </summary>
        public Transform transform => collider?.transform;
    }

    /// <summary>
    /// Holds only the other collider. Unity's Collision also carries contact points, relative
    /// velocity, impulse and the other rigidbody.
    /// </summary>
    public class Collision
    {
        public Collider collider;
        public GameObject gameObject => collider.gameObject;
    }

    public static class Physics
    {
        internal static readonly List<Collider> all = new List<Collider>();
        static int nextId;
        static Dictionary<(Collider, Collider), bool> contacts = new Dictionary<(Collider, Collider), bool>();

        internal static void Register(Collider c) { c.id = ++nextId; all.Add(c); }
        internal static void Reset() { all.Clear(); contacts.Clear(); }

        internal static Vector3 ClosestOnSegment(Vector3 a, Vector3 b, Vector3 p)
        {
            Vector3 ab = b - a;
            float l = Vector3.Dot(ab, ab);
            if (l < 1e-12f) return a;
            return a + ab * Mathf.Clamp01(Vector3.Dot(p - a, ab) / l);
        }

        internal static bool RaySphere(Vector3 o, Vector3 d, Vector3 c, float r, out float t)
        {
            Vector3 m = o - c;
            float b = Vector3.Dot(m, d), cc = Vector3.Dot(m, m) - r * r, disc = b * b - cc;
            t = -b - (float)Math.Sqrt(Math.Max(disc, 0));
            return disc >= 0 && t >= 0;
        }

        static List<Collider> Live()
        {
            var live = new List<Collider>();
            all.RemoveAll(c => c.destroyed || (c.go != null && c.go.destroyed));
            foreach (var c in all) if (c.Live) live.Add(c);
            return live;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) => Raycast(origin, direction, out hitInfo, float.PositiveInfinity);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            Vector3 d = Vector3.Normalize(direction);
            if (d == Vector3.zero) return false;
            float best = maxDistance;
            bool found = false;
            foreach (var c in Live())
            {
                // Trigger colliders are always skipped here, while Unity's default query settings
                // let raycasts hit triggers.
                if (c.isTrigger || c.Contains(origin)) continue;
                if (c.Ray(origin, d, out float t) && t <= best)
                {
                    best = t; found = true;
                    hitInfo = new RaycastHit { point = origin + d * t, distance = t, collider = c };
                }
            }
            return found;
        }

        public static bool CheckSphere(Vector3 position, float radius)
        {
            foreach (var c in Live())
                if (!c.isTrigger && c.Distance(position) <= radius) return true;
            return false;
        }

        static bool HasBody(Collider c)
        {
            for (Transform t = c.transform; t != null; t = t.parent)
                if (t.gameObject.GetComponent(typeof(Rigidbody)) != null) return true;
            return false;
        }

        static bool Overlap(Collider p, Collider q)
        {
            p.Bounds(out var pmin, out var pmax);
            q.Bounds(out var qmin, out var qmax);
            for (int i = 0; i < 3; i++) if (pmin[i] > qmax[i] || qmin[i] > pmax[i]) return false;
            if (p.IsBox && q.IsBox) return BoxesOverlap(p, q);
            if (p.IsBox) (p, q) = (q, p);
            p.Capsule(out var a, out var b, out var r);
            for (int i = 0; i <= 16; i++)
            {
                Vector3 s = a + (b - a) * (i / 16f);
                if (q.Distance(s) <= r) return true;
                if (a == b) break;
            }
            return false;
        }

        static bool BoxesOverlap(Collider p, Collider q)
        {
            p.Box(out var pc, out var pa, out var ph);
            q.Box(out var qc, out var qa, out var qh);
            var axes = new List<Vector3>(pa);
            axes.AddRange(qa);
            foreach (var u in pa) foreach (var v in qa) { var c = Vector3.Cross(u, v); if (c.magnitude > 1e-5f) axes.Add(Vector3.Normalize(c)); }
            Vector3 d = qc - pc;
            foreach (var ax in axes)
            {
                float rp = 0, rq = 0;
                for (int i = 0; i < 3; i++) { rp += Math.Abs(Vector3.Dot(pa[i], ax)) * ph[i]; rq += Math.Abs(Vector3.Dot(qa[i], ax)) * qh[i]; }
                if (Math.Abs(Vector3.Dot(d, ax)) > rp + rq) return false;
            }
            return true;
        }

        // One frame of the physics: bodies move by their velocity, then contacts are found and reported.
        internal static void Step()
        {
            foreach (var go in Host.SceneObjects())
            {
                var body = (Rigidbody)go.GetComponent(typeof(Rigidbody));
                if (body != null && go.activeInHierarchy) go.transform.position += body.velocity * Time.deltaTime;
            }
            var live = Live();
            var now = new Dictionary<(Collider, Collider), bool>();
            foreach (var d in live)
            {
                bool dBody = HasBody(d);
                if (!dBody && !(d is CharacterController)) continue;
                foreach (var c in live)
                {
                    if (c == d || c.go == d.go) continue;
                    var key = c.id < d.id ? (c, d) : (d, c);
                    if (now.ContainsKey(key)) continue;
                    bool trigger = c.isTrigger || d.isTrigger;
                    if (!trigger && !dBody && !HasBody(c)) continue;
                    if (Overlap(d, c)) now[key] = trigger;
                }
            }
            var before = contacts;
            contacts = now;
            foreach (var kv in now)
                Report(kv.Key, kv.Value, before.ContainsKey(kv.Key) ? "Stay" : "Enter");
            foreach (var kv in before)
                if (!now.ContainsKey(kv.Key)) Report(kv.Key, kv.Value, "Exit");
        }

        static void Report((Collider, Collider) pair, bool trigger, string phase)
        {
            Send(pair.Item1, pair.Item2, trigger, phase);
            Send(pair.Item2, pair.Item1, trigger, phase);
        }

        static void Send(Collider to, Collider other, bool trigger, string phase)
        {
            if (to.destroyed || to.go.destroyed || !to.go.activeInHierarchy || other.destroyed) return;
            object arg = trigger ? (object)other : new Collision { collider = other };
            Host.SendMessage(to.go, (trigger ? "OnTrigger" : "OnCollision") + phase, arg);
        }
    }
}
