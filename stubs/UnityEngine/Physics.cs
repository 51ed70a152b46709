// Stands in for the Unity engine: colliders as axis-aligned boxes, rays, rigid bodies, contacts, and a navigation agent that walks on the ground.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal abstract Vector3 LocalCenter { get; }
        internal abstract Vector3 LocalSize { get; }

        internal bool Live => enabled && gameObject.activeInHierarchy;

        internal void Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 c = transform.TransformPoint(LocalCenter);
            Vector3 s = transform.lossyScale;
            // The box follows the object's scale but not its rotation and stays aligned to the
            // world axes, whereas Unity turns the collider with the object.
            Vector3 half = Vector3.Scale(LocalSize, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z))) * 0.5f;
            min = c - half;
            max = c + half;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override Vector3 LocalCenter => center;
        internal override Vector3 LocalSize => size;
    }

    public class CharacterController : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2;

        internal override Vector3 LocalCenter => center;
        /// <summary>
        /// The capsule counts as the box that encloses it, so its corners block where Unity's
        /// rounded capsule would not.
        /// </summary>
        internal override Vector3 LocalSize => new Vector3(radius * 2, height, radius * 2);
    }

    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        internal float mass = 1;
        public float drag;
        public bool useGravity = true;
        public bool isKinematic;
        public bool freezeRotation;
        [NonSerialized] internal Vector3 force;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            if (mode == ForceMode.Impulse) velocity += force / mass;
            else this.force += force;
        }
    }

    public class Collision
    {
        internal Collider collider;
    }

    public static class Physics
    {
        static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        const float Eps = 1e-3f;

        internal struct Box
        {
            public Collider collider;
            public Vector3 min, max;
            public Transform root;
        }

        static List<Box> Boxes()
        {
            List<Box> boxes = new List<Box>();
            foreach (GameObject go in Host.LiveObjects())
                foreach (Component c in go.components)
                    if (c is Collider col && col.Live)
                    {
                        col.Bounds(out Vector3 min, out Vector3 max);
                        boxes.Add(new Box { collider = col, min = min, max = max, root = go.transform.root });
                    }
            return boxes;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) =>
            Cast(new Ray(origin, direction), maxDistance, layerMask).Count > 0;

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            // A mask of -1 takes every layer, Ignore Raycast too, which Unity's overloads without
            // a mask leave out.
            List<RaycastHit> hits = Cast(new Ray(origin, direction), maxDistance, -1);
            hitInfo = hits.FirstOrDefault();
            return hits.Count > 0;
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) => Cast(ray, maxDistance, -1).ToArray();

        /// <summary>Hits on the boxes of the layers in the mask, nearest first; not on a box the ray starts inside.</summary>
        static List<RaycastHit> Cast(Ray ray, float maxDistance, int layerMask)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Box b in Boxes())
            {
                if ((layerMask & (1 << b.collider.gameObject.layer)) == 0) continue;
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                Vector3 normal = Vector3.zero;
                bool miss = false;
                for (int axis = 0; axis < 3 && !miss; axis++)
                {
                    float o = Get(ray.origin, axis), d = Get(ray.direction, axis), lo = Get(b.min, axis), hi = Get(b.max, axis);
                    if (Math.Abs(d) < 1e-9f) { miss = o < lo || o > hi; continue; }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    if (t1 > t2) (t1, t2) = (t2, t1);
                    if (t1 > enter)
                    {
                        enter = t1;
                        normal = Vector3.zero;
                        Set(ref normal, axis, d > 0 ? -1 : 1);
                    }
                    exit = Math.Min(exit, t2);
                    miss = enter > exit;
                }
                if (miss || enter < 0 || enter > maxDistance) continue;
                hits.Add(new RaycastHit { point = ray.origin + ray.direction * enter, normal = normal, distance = enter, collider = b.collider });
            }
            return hits.OrderBy(h => h.distance).ToList();
        }

        static float Get(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;

        static void Set(ref Vector3 v, int axis, float value)
        {
            if (axis == 0) v.x = value; else if (axis == 1) v.y = value; else v.z = value;
        }

        static bool Overlap(Box a, Box b) =>
            a.min.x <= b.max.x + Eps && b.min.x <= a.max.x + Eps && a.min.y <= b.max.y + Eps && b.min.y <= a.max.y + Eps
            && a.min.z <= b.max.z + Eps && b.min.z <= a.max.z + Eps;

        /// <summary>The top of the highest solid box of another object under a point, up to a height.</summary>
        internal static float? Ground(Transform self, Vector3 point, float upTo, List<Box> boxes)
        {
            float? top = null;
            foreach (Box b in boxes)
                if (!b.collider.isTrigger && b.root != self.root && point.x >= b.min.x && point.x <= b.max.x
                    && point.z >= b.min.z && point.z <= b.max.z && b.max.y <= upTo && (top == null || b.max.y > top))
                    top = b.max.y;
            return top;
        }

        internal static void Reset() => touching = new HashSet<(Collider, Collider)>();

        /// <summary>
        /// Moves bodies by their velocity under gravity and drag, landing them on the solid box below; moves the agents;
        /// then sends OnTriggerEnter or OnCollisionEnter to both sides of each new overlap of a body's collider,
        /// and OnTriggerExit to both sides of each trigger overlap that ended with both colliders still there.
        /// </summary>
        internal static void Step(float dt)
        {
            List<Box> boxes = Boxes();
            foreach (GameObject go in Host.LiveObjects())
            {
                Rigidbody rb = go.GetComponent<Rigidbody>();
                if (rb == null || rb.isKinematic || !go.activeInHierarchy) continue;
                if (rb.useGravity) rb.velocity += gravity * dt;
                rb.velocity += rb.force / rb.mass * dt;
                rb.force = Vector3.zero;
                rb.velocity *= Math.Max(0, 1 - rb.drag * dt);
                Vector3 move = rb.velocity * dt;
                Collider own = go.GetComponent<Collider>();
                if (own != null && own.Live)
                {
                    // A box whose top is below the body's middle holds it up, and lifts it out when it has sunk in.
                    own.Bounds(out Vector3 min, out Vector3 max);
                    foreach (Box b in boxes)
                    {
                        if (b.collider.isTrigger || b.root == go.transform.root) continue;
                        if (max.x + move.x <= b.min.x || min.x + move.x >= b.max.x || max.z + move.z <= b.min.z || min.z + move.z >= b.max.z) continue;
                        // Only falling is stopped; sideways moves are never blocked, so a body
                        // passes through walls, unlike in Unity.
                        if (b.max.y <= (min.y + max.y) / 2 && b.max.y > min.y + move.y)
                        {
                            move.y = b.max.y - min.y;
                            rb.velocity.y = 0;
                        }
                    }
                }
                go.transform.position += move;
            }
            boxes = Boxes();
            foreach (AI.NavMeshAgent agent in Object.FindObjectsOfType<AI.NavMeshAgent>())
                if (agent.enabled) agent.Step(dt, boxes);

            boxes = Boxes();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
            foreach (Box a in boxes)
            {
                // A pair starts only from an object with a Rigidbody, so a lone
                // CharacterController gets no trigger messages here, as it would in Unity.
                if (a.collider.GetComponent<Rigidbody>() == null) continue;
                foreach (Box b in boxes)
                {
                    if (a.root == b.root || !Overlap(a, b)) continue;
                    var pair = a.collider.id < b.collider.id ? (a.collider, b.collider) : (b.collider, a.collider);
                    if (now.Add(pair) && !touching.Contains(pair)) entered.Add(pair);
                }
            }
            foreach (var (a, b) in touching.Where(p => !now.Contains(p) && p.Item1.Live && p.Item2.Live && (p.Item1.isTrigger || p.Item2.isTrigger)))
            {
                Host.Send(a.gameObject, "OnTriggerExit", b);
                Host.Send(b.gameObject, "OnTriggerExit", a);
            }
            touching = now;
            foreach (var (a, b) in entered)
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Host.Send(a.gameObject, "OnTriggerEnter", b);
                    Host.Send(b.gameObject, "OnTriggerEnter", a);
                }
                else
                {
                    // Step sends no OnTriggerStay, OnCollisionStay or OnCollisionExit, unlike
                    // Unity.
                    Host.Send(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
                    Host.Send(b.gameObject, "OnCollisionEnter", new Collision { collider = a });
                }
            }
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        [NonSerialized] Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            // This always returns true, even off the ground, whereas Unity returns false when the
            // agent is not on the navmesh.
            return true;
        }

        /// <summary>Walks toward the destination at its speed, standing on the top of the box under it (the ground stands in for the navmesh).</summary>
        internal void Step(float dt, List<Physics.Box> boxes)
        {
            Vector3 p = transform.position;
            if (destination is Vector3 target)
            {
                // The agent walks straight at the target, with no path around obstacles and no
                // turning of the transform, both of which Unity's agent does by default.
                Vector3 way = new Vector3(target.x - p.x, 0, target.z - p.z);
                float step = speed * dt;
                if (way.magnitude <= step) { p.x = target.x; p.z = target.z; destination = null; }
                else p += way.normalized * step;
            }
            float? ground = Physics.Ground(transform, p, p.y + 0.5f, boxes);
            if (ground != null) p.y = ground.Value;
            transform.position = p;
        }
    }
}
