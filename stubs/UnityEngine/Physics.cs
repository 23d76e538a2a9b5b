// Stand-in of the Unity engine (UnityEngine): box colliders, rigidbodies that fall and stop on the
// collider below, raycasts and trigger messages. Only what these scripts call; not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Colliders here carry no enabled flag or bounds, and the physics code only ever looks for
    /// BoxCollider components, so no other collider shape takes part in raycasts, falling or
    /// triggers.
    /// </summary>
    public class Collider : Component
    {
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;

        internal Vector3 WorldCenter { get { return transform.position + transform.rotation * center; } }

        internal static float Axis(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }

        internal Vector3[] Axes()
        {
            Quaternion r = transform.rotation;
            return new Vector3[] { r * Vector3.right, r * Vector3.up, r * Vector3.forward };
        }

        // The first Rigidbody on this object or above it.
        internal Rigidbody Body()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.rigidbody) return t.rigidbody;
            return null;
        }

        internal bool Raycast(Ray ray, out float distance, out Vector3 normal)
        {
            Quaternion back = Quaternion.Inverse(transform.rotation);
            Vector3 o = back * (ray.origin - WorldCenter);
            Vector3 d = back * ray.direction;
            float near = float.NegativeInfinity;
            float far = float.PositiveInfinity;
            int nearAxis = 0;
            float nearSign = 1;
            distance = 0;
            normal = Vector3.zero;
            for (int i = 0; i < 3; i++)
            {
                float e = Axis(size, i) / 2;
                float oi = Axis(o, i);
                float di = Axis(d, i);
                if (Math.Abs(di) < 1E-08f)
                {
                    if (Math.Abs(oi) > e) return false;
                    continue;
                }
                float t1 = (-e - oi) / di;
                float t2 = (e - oi) / di;
                if (Math.Min(t1, t2) > near)
                {
                    near = Math.Min(t1, t2);
                    nearAxis = i;
                    nearSign = di > 0 ? -1 : 1;
                }
                far = Math.Min(far, Math.Max(t1, t2));
            }
            if (near > far || near < 0) return false;
            distance = near;
            normal = Axes()[nearAxis] * nearSign;
            return true;
        }

        // Separating axis test of two boxes; touching faces do not overlap.
        internal bool Overlaps(BoxCollider other)
        {
            Vector3[] a = Axes();
            Vector3[] b = other.Axes();
            Vector3 between = other.WorldCenter - WorldCenter;
            List<Vector3> tests = new List<Vector3>(a);
            tests.AddRange(b);
            foreach (Vector3 u in a)
                foreach (Vector3 v in b)
                    tests.Add(Vector3.Cross(u, v));
            foreach (Vector3 l in tests)
            {
                if (l.magnitude < 1E-05f) continue;
                float reach = 0;
                for (int i = 0; i < 3; i++)
                    reach += Axis(size, i) / 2 * Math.Abs(Vector3.Dot(a[i], l)) + Axis(other.size, i) / 2 * Math.Abs(Vector3.Dot(b[i], l));
                if (Math.Abs(Vector3.Dot(between, l)) >= reach - 1E-05f) return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Only velocity, mass and isKinematic affect anything here. angularVelocity and centerOfMass
    /// never move or turn the body, and a body is stopped only by a collider below it, never from
    /// the side.
    /// </summary>
    public sealed class Rigidbody : Component
    {
        public bool isKinematic;
        public float mass = 1;
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public Vector3 centerOfMass;

        /// <summary>
        /// The velocity changes at once by force / mass × 0.02, which is Unity's default fixed
        /// timestep. In Unity, a default-mode force is applied during the next physics step.
        /// </summary>
        public void AddForce(Vector3 force) { velocity += force / mass * 0.02f; }
    }

    public static class Physics
    {
        static List<KeyValuePair<BoxCollider, BoxCollider>> touching = new List<KeyValuePair<BoxCollider, BoxCollider>>();

        internal static void Reset() { touching.Clear(); }

        static List<BoxCollider> Colliders()
        {
            List<BoxCollider> found = new List<BoxCollider>();
            foreach (GameObject go in Engine.Active())
                foreach (Component c in go.components)
                    if (c is BoxCollider) found.Add((BoxCollider)c);
            return found;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, distance, layerMask);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            return Cast(ray, out hitInfo, distance, c => (layerMask & 1 << c.gameObject.layer) != 0);
        }

        static bool Cast(Ray ray, out RaycastHit hitInfo, float distance, Predicate<BoxCollider> hits)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (BoxCollider c in Colliders())
            {
                float d;
                Vector3 n;
                if (!hits(c) || !c.Raycast(ray, out d, out n) || d > distance) continue;
                distance = d;
                found = true;
                hitInfo.distance = d;
                hitInfo.normal = n;
                hitInfo.point = ray.origin + ray.direction * d;
                hitInfo.collider = c;
            }
            return found;
        }

        internal static void Step()
        {
            List<BoxCollider> all = Colliders();
            List<Rigidbody> bodies = all.ConvertAll(c => c.Body());
            foreach (BoxCollider box in all)
            {
                Rigidbody body = box.rigidbody;
                if (!body || body.isKinematic || box.isTrigger) continue;
                Fall(body, box);
            }
            List<KeyValuePair<BoxCollider, BoxCollider>> now = new List<KeyValuePair<BoxCollider, BoxCollider>>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    BoxCollider a = all[i];
                    BoxCollider b = all[j];
                    if ((a.isTrigger || b.isTrigger) && (bodies[i] || bodies[j]) && bodies[i] != bodies[j] && a.Overlaps(b))
                        now.Add(new KeyValuePair<BoxCollider, BoxCollider>(a, b));
                }
            foreach (KeyValuePair<BoxCollider, BoxCollider> p in now)
                if (!touching.Contains(p))
                {
                    Engine.Send(p.Key.gameObject, "OnTriggerEnter", p.Value);
                    Engine.Send(p.Value.gameObject, "OnTriggerEnter", p.Key);
                }
            foreach (KeyValuePair<BoxCollider, BoxCollider> p in touching)
                if (!now.Contains(p) && p.Key && p.Value && p.Key.gameObject.activeInHierarchy && p.Value.gameObject.activeInHierarchy)
                {
                    Engine.Send(p.Key.gameObject, "OnTriggerExit", p.Value);
                    Engine.Send(p.Value.gameObject, "OnTriggerExit", p.Key);
                }
            touching = now;
        }

        // Gravity, then the body stops on the solid collider below it, resting on its bottom face.
        static void Fall(Rigidbody body, BoxCollider box)
        {
            float dt = Time.deltaTime;
            Vector3 from = box.WorldCenter;
            body.velocity += Vector3.down * 9.81f * dt;
            body.transform.position += body.velocity * dt;
            float half = box.size.y / 2 / Math.Max(0.5f, body.transform.up.y);
            float drop = Math.Max(0, from.y - box.WorldCenter.y);
            RaycastHit hit;
            if (body.velocity.y > 0 || !Cast(new Ray(from, Vector3.down), out hit, half + drop, c => !c.isTrigger && c.Body() != body)) return;
            float lift = hit.point.y + half - box.WorldCenter.y;
            if (lift <= 0) return;
            body.transform.position += Vector3.up * lift;
            body.velocity = new Vector3(body.velocity.x, 0, body.velocity.z);
        }
    }
}
