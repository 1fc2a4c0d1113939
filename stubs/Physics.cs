// Stand-in for the Unity engine's physics, plain: box colliders, raycasts and rigidbodies that
// move by their velocity (and gravity) each fixed step and stop where they run into a collider.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        Vector3 Center => transform.position + transform.rotation * center;
        Vector3[] Axes
        {
            get
            {
                Quaternion r = transform.rotation;
                return new[] { r * Vector3.right, r * Vector3.up, r * Vector3.forward };
            }
        }
        float Radius(Vector3[] axes, Vector3 n) =>
            (Math.Abs(Vector3.Dot(axes[0], n)) * size.x + Math.Abs(Vector3.Dot(axes[1], n)) * size.y + Math.Abs(Vector3.Dot(axes[2], n)) * size.z) / 2;

        // Separating axes: boxes that only touch do not overlap.
        internal bool Overlaps(BoxCollider other)
        {
            Vector3[] a = Axes, b = other.Axes;
            Vector3 d = other.Center - Center;
            foreach (Vector3 axis in a.Concat(b).Concat(a.SelectMany(u => b.Select(v => Vector3.Cross(u, v)))))
            {
                if (axis.magnitude < 1e-4f) continue;
                Vector3 n = axis.normalized;
                if (Math.Abs(Vector3.Dot(d, n)) >= Radius(a, n) + other.Radius(b, n) - 0.001f) return false;
            }
            return true;
        }

        // A ray that starts inside the box does not hit it.
        internal bool Ray(Vector3 origin, Vector3 dir, out float distance, out Vector3 normal)
        {
            Quaternion inv = Quaternion.Inverse(transform.rotation);
            Vector3 o = inv * (origin - Center), d = inv * dir, h = size / 2;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            int face = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (Math.Abs(o[i]) > h[i]) far = -1;
                    continue;
                }
                float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
                if (Math.Min(t1, t2) > near) { near = Math.Min(t1, t2); face = i; }
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            Vector3 local = face == 0 ? Vector3.right : face == 1 ? Vector3.up : Vector3.forward;
            normal = transform.rotation * local * -Math.Sign(d[face]);
            return near >= 0 && near <= far;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public Collider collider;
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
    }

    public static class LayerMask
    {
        // The project's layers: Unity's built-in ones and the user layer 8, "Terrain".
        static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Terrain" };
        public static int NameToLayer(string layerName) => Array.IndexOf(layers, layerName);
        /// <summary>
        /// Adds the bits, so a repeated name counts twice and a name with no layer adds 1 &lt;&lt;
        /// -1, the sign bit; Unity ORs the bits and skips names it cannot find.
        /// </summary>
        public static int GetMask(params string[] layerNames) => layerNames.Sum(n => 1 << NameToLayer(n));
    }

    public static class Physics
    {
        static HashSet<(Rigidbody, Collider)> contacts = new HashSet<(Rigidbody, Collider)>();

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) => Raycast(origin, direction, out _, maxDistance);

        /// <summary>
        /// Only box colliders can be hit here, while Unity's raycast tests every collider type.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = ~4)
        {
            hitInfo = default;
            Vector3 dir = direction.normalized;
            float best = maxDistance;
            bool hit = false;
            foreach (BoxCollider c in Object.FindObjectsOfType<BoxCollider>())
                if ((layerMask & 1 << c.gameObject.layer) != 0 && c.Ray(origin, dir, out float d, out Vector3 n) && d <= best)
                {
                    best = d;
                    hit = true;
                    hitInfo = new RaycastHit { point = origin + dir * d, normal = n, collider = c };
                }
            return hit;
        }

        // One fixed step: each body moves by its velocity; a move into a collider that it did not
        // already overlap stops there. Overlaps are contacts.
        internal static void Step()
        {
            var now = new HashSet<(Rigidbody, Collider)>();
            BoxCollider[] all = Object.FindObjectsOfType<BoxCollider>();
            foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>())
            {
                // Gravity is fixed at Unity's default of -9.81, since this stub has no
                // Physics.gravity to change it.
                if (rb.useGravity) rb.velocity += new Vector3(0, -9.81f, 0) * Time.fixedDeltaTime;
                Vector3 move = rb.velocity * Time.fixedDeltaTime, start = rb.transform.position;
                BoxCollider[] own = rb.GetComponentsInChildren<BoxCollider>();
                if (move.magnitude == 0 || own.Length == 0)
                {
                    rb.transform.position = start + move;
                    continue;
                }
                var others = all.Except(own).ToList();
                foreach (BoxCollider c in others.Where(c => own.Any(o => o.Overlaps(c))).ToList())
                {
                    others.Remove(c);
                    Touch(rb, c, now);
                }
                int steps = (int)Math.Ceiling(move.magnitude / Math.Max(0.05f, own.Min(o => Math.Min(o.size.x, Math.Min(o.size.y, o.size.z))) / 2));
                for (int k = 1; k <= steps; k++)
                {
                    rb.transform.position = start + move * ((float)k / steps);
                    BoxCollider hit = others.FirstOrDefault(c => own.Any(o => o.Overlaps(c)));
                    if (hit == null) continue;
                    Touch(rb, hit, now);
                    rb.transform.position = start + move * ((float)(k - 1) / steps);
                    rb.velocity = Vector3.zero;
                    break;
                }
            }
            contacts = now;
        }

        // A new contact tells the body's scripts once.
        static void Touch(Rigidbody rb, Collider c, HashSet<(Rigidbody, Collider)> now)
        {
            now.Add((rb, c));
            // Only the moving body's object is told; Unity sends OnCollisionEnter to both objects
            // in the collision.
            if (!contacts.Contains((rb, c))) Host.SendAll(rb.gameObject, "OnCollisionEnter", new Collision { collider = c });
        }
    }
}
