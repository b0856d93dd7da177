// Stand-in for Unity's 2D physics, written for this project: plain bodies (gravity, velocity, forces, torque),
// box and circle colliders in world space, solid pushes that keep a body out of solid colliders, trigger and
// collision messages to the scripts of both sides (only pairs where one side has a body), layer collision
// settings and OverlapCircle.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        int mask;
        public int value { get { return mask; } set { mask = value; } }
        public static implicit operator int(LayerMask m) { return m.mask; }
        public static implicit operator LayerMask(int v) { return new LayerMask { mask = v }; }
        public static int NameToLayer(string layerName) { return Array.IndexOf(Engine.LayerNames, layerName); }
        public static int GetMask(params string[] layerNames)
        {
            int m = 0;
            foreach (string n in layerNames) if (NameToLayer(n) >= 0) m |= 1 << NameToLayer(n);
            return m;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1f;
        public float mass = 1f;
        public bool isKinematic;
        public void AddForce(Vector2 force) { velocity += force * Time.fixedDeltaTime / mass; }
        public void AddTorque(float torque) { angularVelocity += torque * Time.fixedDeltaTime / mass; }
    }

    /// A 3D collider: the type exists for scripts that name it; no 2D body ever meets it.
    public class Collider : Component { }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D body = t.GetComponent<Rigidbody2D>();
                    if (body != null) return body;
                }
                return null;
            }
        }

        internal Vector2 Center { get { return transform.TransformPoint(offset); } }
        internal abstract Vector2 HalfExtents { get; }
        internal virtual float Radius { get { return -1f; } }
        internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 HalfExtents
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float hx = Mathf.Abs(size.x * s.x) / 2f, hy = Mathf.Abs(size.y * s.y) / 2f;
                Vector3 axis = transform.rotation * Vector3.right;
                float c = Mathf.Abs(axis.x), n = Mathf.Abs(axis.y);
                return new Vector2(c * hx + n * hy, n * hx + c * hy);
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override float Radius { get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)); } }
        internal override Vector2 HalfExtents { get { return new Vector2(Radius, Radius); } }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
        public Rigidbody2D rigidbody { get { return collider.attachedRigidbody; } }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics2D
    {
        const float Epsilon = 1e-4f;
        public static Vector2 gravity = new Vector2(0f, -9.81f);
        static readonly bool[] ignored = new bool[32 * 32];
        static List<(Collider2D a, Collider2D b)> triggers = new List<(Collider2D, Collider2D)>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static List<Collider2D> colliders = new List<Collider2D>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) { ignored[layer1 * 32 + layer2] = ignored[layer2 * 32 + layer1] = ignore; }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = -5)
        {
            foreach (Collider2D c in colliders)
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && c.Live && Overlap(point, new Vector2(radius, radius), radius, c, out _)) return c;
            return null;
        }

        internal static void Reset()
        {
            gravity = new Vector2(0f, -9.81f);
            Array.Clear(ignored, 0, ignored.Length);
            triggers.Clear(); contacts.Clear(); colliders.Clear();
        }

        static bool Meet(Collider2D a, Collider2D b) { return !ignored[(a.gameObject.layer & 31) * 32 + (b.gameObject.layer & 31)]; }

        static bool Overlap(Vector2 center, Vector2 half, float radius, Collider2D other, out Vector2 push)
        {
            Vector2 oc = other.Center, oh = other.HalfExtents;
            float or = other.Radius;
            push = Vector2.zero;
            if (radius >= 0f && or >= 0f)
            {
                Vector2 d = center - oc;
                if (d.magnitude >= radius + or - Epsilon) return false;
            }
            else if (radius >= 0f || or >= 0f)
            {
                Vector2 c = radius >= 0f ? center : oc, bc = radius >= 0f ? oc : center, bh = radius >= 0f ? oh : half;
                float r = Mathf.Max(radius, or);
                Vector2 closest = new Vector2(Mathf.Clamp(c.x, bc.x - bh.x, bc.x + bh.x), Mathf.Clamp(c.y, bc.y - bh.y, bc.y + bh.y));
                if ((c - closest).magnitude >= r - Epsilon) return false;
            }
            float dx = oc.x - center.x, dy = oc.y - center.y;
            float px = half.x + oh.x - Mathf.Abs(dx), py = half.y + oh.y - Mathf.Abs(dy);
            if (px <= Epsilon || py <= Epsilon) return false;
            push = px < py ? new Vector2(dx > 0f ? -px : px, 0f) : new Vector2(0f, dy > 0f ? -py : py);
            return true;
        }

        static bool Overlap(Collider2D a, Collider2D b, out Vector2 push) { return Overlap(a.Center, a.HalfExtents, a.Radius, b, out push); }

        static (Collider2D, Collider2D) Pair(Collider2D a, Collider2D b) { return a.id < b.id ? (a, b) : (b, a); }

        internal static void Step(float dt)
        {
            colliders = new List<Collider2D>();
            List<Rigidbody2D> bodies = new List<Rigidbody2D>();
            foreach (GameObject go in Engine.Objects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                    {
                        if (c is Collider2D col && col.enabled) colliders.Add(col);
                        else if (c is Rigidbody2D body) bodies.Add(body);
                    }
            Dictionary<Collider2D, Rigidbody2D> attached = new Dictionary<Collider2D, Rigidbody2D>();
            foreach (Collider2D c in colliders) attached[c] = c.attachedRigidbody;

            foreach (Rigidbody2D b in bodies)
            {
                if (!b.isKinematic) b.velocity += gravity * b.gravityScale * dt;
                if (b.velocity != Vector2.zero) b.transform.position += (Vector3)(b.velocity * dt);
                if (b.angularVelocity != 0f) b.transform.rotation = Quaternion.AngleAxis(b.angularVelocity * dt, Vector3.forward) * b.transform.rotation;
            }

            List<(Collider2D a, Collider2D b)> newContacts = new List<(Collider2D, Collider2D)>();
            HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
            foreach (Collider2D a in colliders)
            {
                Rigidbody2D body = attached[a];
                if (a.isTrigger || body == null || body.isKinematic) continue;
                foreach (Collider2D b in colliders)
                {
                    if (b.isTrigger || attached[b] == body || !Meet(a, b) || !Overlap(a, b, out Vector2 push)) continue;
                    body.transform.position += (Vector3)push;
                    Vector2 v = body.velocity;
                    if (push.x * v.x < 0f) v.x = 0f;
                    if (push.y * v.y < 0f) v.y = 0f;
                    body.velocity = v;
                    var pair = Pair(a, b);
                    if (touching.Add(pair) && !contacts.Contains(pair)) newContacts.Add((a, b));
                }
            }
            contacts = touching;

            List<(Collider2D a, Collider2D b)> current = new List<(Collider2D, Collider2D)>();
            HashSet<(Collider2D, Collider2D)> seen = new HashSet<(Collider2D, Collider2D)>();
            foreach (Collider2D a in colliders)
            {
                if (attached[a] == null) continue;
                foreach (Collider2D b in colliders)
                    if (b != a && (a.isTrigger || b.isTrigger) && attached[b] != attached[a] && Meet(a, b)
                        && !seen.Contains(Pair(a, b)) && Overlap(a, b, out _))
                    {
                        seen.Add(Pair(a, b));
                        current.Add(Pair(a, b));
                    }
            }
            HashSet<(Collider2D, Collider2D)> before = new HashSet<(Collider2D, Collider2D)>(triggers);
            List<(Collider2D, Collider2D)> exits = triggers.FindAll(p => !seen.Contains(p));
            triggers = current;

            foreach (var (a, b) in newContacts)
            {
                Engine.SendToObject(a.gameObject, "OnCollisionEnter2D", new Collision2D { collider = b, otherCollider = a }, typeof(Collision2D));
                Engine.SendToObject(b.gameObject, "OnCollisionEnter2D", new Collision2D { collider = a, otherCollider = b }, typeof(Collision2D));
            }
            foreach (var (a, b) in current)
            {
                string message = before.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                if (!a.destroyed) Engine.SendToObject(a.gameObject, message, b, typeof(Collider2D));
                if (!b.destroyed) Engine.SendToObject(b.gameObject, message, a, typeof(Collider2D));
            }
            foreach (var (a, b) in exits)
            {
                if (!a.destroyed && a.gameObject.activeInHierarchy) Engine.SendToObject(a.gameObject, "OnTriggerExit2D", b, typeof(Collider2D));
                if (!b.destroyed && b.gameObject.activeInHierarchy) Engine.SendToObject(b.gameObject, "OnTriggerExit2D", a, typeof(Collider2D));
            }
        }
    }
}
