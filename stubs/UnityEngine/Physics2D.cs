// Stands in for the Unity engine's 2D physics: box colliders centred on their objects, triggers, contacts and raycasts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
        public Vector2 size = new Vector2(1, 1);

        internal bool Overlaps(Collider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return Math.Abs(a.x - b.x) < (size.x + other.size.x) / 2 && Math.Abs(a.y - b.y) < (size.y + other.size.y) / 2;
        }
    }

    public class Collision2D
    {
        internal Collision2D(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }

        public GameObject gameObject { get; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<Collider2D, Vector3> starts = new Dictionary<Collider2D, Vector3>();

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2)
        {
            ignored.Add((collider1, collider2));
            ignored.Add((collider2, collider1));
        }

        // The nearest collider on the layers of the mask that the ray meets within distance; one that holds the origin is met at 0.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Vector3 d = ((Vector3)direction).normalized;
            RaycastHit2D hit = new RaycastHit2D();
            float nearest = float.MaxValue;
            foreach (Collider2D c in Host.Active<Collider2D>().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
            {
                float[] from = { origin.x, origin.y }, along = { d.x, d.y }, centre = { c.transform.position.x, c.transform.position.y }, half = { c.size.x / 2, c.size.y / 2 };
                float enter = 0, exit = distance;
                for (int axis = 0; axis < 2; axis++)
                {
                    float low = centre[axis] - half[axis], high = centre[axis] + half[axis];
                    if (Math.Abs(along[axis]) < 1e-6f)
                    {
                        if (from[axis] <= low || from[axis] >= high) exit = -1;
                        continue;
                    }
                    float t1 = (low - from[axis]) / along[axis], t2 = (high - from[axis]) / along[axis];
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter <= exit && enter < nearest)
                {
                    nearest = enter;
                    hit.collider = c;
                }
            }
            return hit;
        }

        // The bodies, and where each stands at the start of the frame.
        internal static void BeginFrame()
        {
            starts.Clear();
            foreach (Collider2D body in Host.Active<Collider2D>().Where(c => c.GetComponent<Rigidbody2D>() != null)) starts[body] = body.transform.position;
        }

        // Each body against every other collider: an overlap that is new sends the enter messages, and a
        // body that still overlaps a solid collider goes back to where it stood at the start of the frame.
        // A body made during the frame, before its Start, waits for the next one.
        internal static void Step()
        {
            List<Collider2D> colliders = Host.Active<Collider2D>().ToList();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            foreach ((Collider2D body, Vector3 start) in starts)
            {
                if (!body.gameObject.activeInHierarchy) continue;
                foreach (Collider2D other in colliders)
                {
                    if (ReferenceEquals(other.gameObject, body.gameObject) || ignored.Contains((body, other)) || now.Contains((other, body)) || !body.Overlaps(other)) continue;
                    now.Add((body, other));
                    if (touching.Contains((body, other)) || touching.Contains((other, body))) continue;
                    if (body.isTrigger || other.isTrigger)
                    {
                        Host.SendAll(body.gameObject, "OnTriggerEnter2D", other);
                        Host.SendAll(other.gameObject, "OnTriggerEnter2D", body);
                    }
                    else
                    {
                        Host.SendAll(body.gameObject, "OnCollisionEnter2D", new Collision2D(other.gameObject));
                        Host.SendAll(other.gameObject, "OnCollisionEnter2D", new Collision2D(body.gameObject));
                    }
                }
                if (!body.isTrigger && colliders.Any(other => !ReferenceEquals(other.gameObject, body.gameObject) && !other.isTrigger && !ignored.Contains((body, other)) && body.Overlaps(other)))
                {
                    body.transform.position = start;
                }
            }
            touching = now;
        }
    }
}
