// Stand-in of the Unity engine (not Unity's code): box physics, axis-aligned and without rotation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A box of size centred on the object's position.</summary>
    public class Collider : Component
    {
        public bool isTrigger;
        /// <summary>Stand-in: the box's size.</summary>
        public Vector3 size = Vector3.one;

        internal Vector3 min => transform.position - size / 2;
        internal Vector3 max => transform.position + size / 2;

        internal bool Overlaps(Collider other) =>
            min.x < other.max.x && other.min.x < max.x && min.y < other.max.y && other.min.y < max.y && min.z < other.max.z && other.min.z < max.z;

        internal bool Holds(Vector3 p) =>
            min.x <= p.x && p.x <= max.x && min.y <= p.y && p.y <= max.y && min.z <= p.z && p.z <= max.z;
    }

    /// <summary>Velocity and gravity; falling onto a non-trigger collider sets it on top. Nothing more.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;

        public void AddForce(Vector3 force)
        {
            velocity += force / mass * Time.fixedDeltaTime;
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders() =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<Collider>().ToList();

        /// <summary>The nearest box along the ray; a box holding the ray's start is skipped.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float nearest = maxDistance;
            foreach (Collider box in Colliders().Where(c => !c.Holds(ray.origin)))
            {
                float enter = 0, exit = nearest;
                for (int axis = 0; axis < 3 && enter <= exit; axis++)
                {
                    float o = Axis(ray.origin, axis), d = Axis(ray.direction, axis), lo = Axis(box.min, axis), hi = Axis(box.max, axis);
                    if (d == 0)
                    {
                        if (o < lo || o > hi) exit = -1;
                        continue;
                    }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter <= exit && (hitInfo.collider == null || enter < nearest))
                {
                    nearest = enter;
                    hitInfo = new RaycastHit { collider = box };
                }
            }
            return hitInfo.collider != null;
        }

        static float Axis(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;

        /// <summary>Moves the rigidbodies, then sends the trigger messages to both sides of each pair.</summary>
        internal static void Step(float deltaTime)
        {
            List<Collider> colliders = Colliders();
            foreach (Rigidbody body in Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<Rigidbody>().ToList())
            {
                body.velocity += new Vector3(0, -9.81f, 0) * deltaTime;
                body.transform.position += body.velocity * deltaTime;
                Collider own = body.GetComponent<Collider>();
                // A body lands only on top of a solid box and only while not rising. It passes
                // through sides and undersides, and no OnCollision messages are sent, unlike
                // Unity's collision solver.
                if (own == null || body.velocity.y > 0) continue;
                foreach (Collider ground in colliders.Where(c => !c.isTrigger && c.gameObject != body.gameObject && own.Overlaps(c)))
                {
                    Vector3 p = body.transform.position;
                    body.transform.position = new Vector3(p.x, ground.max.y + own.size.y / 2, p.z);
                    body.velocity = new Vector3(body.velocity.x, 0, body.velocity.z);
                }
            }

            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.id > b.id) (a, b) = (b, a);
                    // Trigger messages go to any overlapping pair that includes a trigger, even
                    // with no Rigidbody on either side. Unity needs a Rigidbody on at least one of
                    // them.
                    if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject || !a || !b
                        || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy || !a.Overlaps(b)) continue;
                    now.Add((a, b));
                    Notify(a, b, touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter");
                }
            foreach (var (a, b) in touching.Where(pair => !now.Contains(pair)).ToList())
                if (a && b && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
                    Notify(a, b, "OnTriggerExit");
            touching = now;
        }

        static void Notify(Collider a, Collider b, string message)
        {
            Engine.SendToObject(a.gameObject, message, b);
            Engine.SendToObject(b.gameObject, message, a);
        }
    }
}
