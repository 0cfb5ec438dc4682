// Stand-in for the Unity engine: colliders, Rigidbody, contacts and raycasts (Physics), and the NavMeshAgent.
using System;
using System.Collections.Generic;
using UnityEngine.AI;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        // World bounds from the position and lossy scale; rotation is ignored.
        public Bounds bounds => new Bounds(transform.position + Vector3.Scale(LocalCenter, transform.lossyScale), Size(Abs(transform.lossyScale)));
        internal virtual Vector3 LocalCenter => Vector3.zero;
        internal virtual Vector3 Size(Vector3 scale) => Vector3.zero;
        static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
        internal static float Max(Vector3 v) => Math.Max(v.x, Math.Max(v.y, v.z));
    }
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Vector3 LocalCenter => center;
        internal override Vector3 Size(Vector3 s) => Vector3.Scale(size, s);
    }
    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal override Vector3 LocalCenter => center;
        internal override Vector3 Size(Vector3 s) => Vector3.one * (2 * radius * Max(s));
    }
    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2;
        public int direction = 1;
        internal override Vector3 LocalCenter => center;
        internal override Vector3 Size(Vector3 s)
        {
            Vector3 v = Vector3.one * (2 * radius * Max(s));
            v[direction] = Math.Max(v[direction], height * s[direction]);
            return v;
        }
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic, useGravity = true;
        /// <summary>
        /// angularDrag is stored but nothing here reads it, since this stub has no rotation
        /// physics; Unity applies it to angular velocity.
        /// </summary>
        public float mass = 1, drag, angularDrag = 0.05f;
        Vector3 accel;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (mode == ForceMode.Force) accel += force / mass;
            else if (mode == ForceMode.Acceleration) accel += force;
            else if (mode == ForceMode.Impulse) velocity += force / mass;
            else velocity += force;
        }
        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) { AddForce(transform.rotation * force, mode); }

        internal void Step(float dt)
        {
            if (isKinematic) { accel = Vector3.zero; return; }
            if (useGravity) velocity += Physics.gravity * dt;
            velocity += accel * dt;
            accel = Vector3.zero;
            velocity *= Mathf.Clamp01(1 - drag * dt);
            transform.position += velocity * dt;
        }
    }

    /// <summary>
    /// Only the other collider is given; Unity's Collision also carries contact points, relative
    /// velocity and impulse.
    /// </summary>
    public class Collision
    {
        public Collider collider;
        public GameObject gameObject => collider.gameObject;
    }

    /// <summary>
    /// Only collider is filled; Unity's RaycastHit also gives point, normal and distance.
    /// </summary>
    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        public const int DefaultRaycastLayers = ~4;
        internal static readonly List<(Collider a, Collider b)> contacts = new List<(Collider a, Collider b)>();

        // One fixed step: bodies and agents move, then contacts begin and end.
        internal static void Step(float dt)
        {
            // Bodies only move, and overlapping colliders are never pushed apart, unlike Unity,
            // which resolves non-trigger contacts.
            foreach (Rigidbody rb in EngineHost.Components<Rigidbody>()) rb.Step(dt);
            foreach (NavMeshAgent ag in EngineHost.Components<NavMeshAgent>()) if (ag.enabled) ag.Step(dt);
            List<Collider> cols = EngineHost.Components<Collider>().FindAll(c => c.enabled);
            Bounds[] b = cols.ConvertAll(c => c.bounds).ToArray();
            HashSet<long> was = new HashSet<long>(), now = new HashSet<long>();
            foreach ((Collider a, Collider c) in contacts) was.Add(Key(a, c));
            List<(Collider a, Collider b)> current = new List<(Collider a, Collider b)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    // Any two overlapping colliders on different objects make a contact, even with
                    // no Rigidbody on either; Unity sends contact messages only when at least one
                    // of the pair has a Rigidbody.
                    if (cols[i].gameObject == cols[j].gameObject || !b[i].Intersects(b[j])) continue;
                    Rigidbody ri = cols[i].attachedRigidbody;
                    if (ri != null && ri == cols[j].attachedRigidbody) continue;
                    current.Add((cols[i], cols[j]));
                    now.Add(Key(cols[i], cols[j]));
                }
            List<(Collider a, Collider b)> old = new List<(Collider a, Collider b)>(contacts);
            contacts.Clear();
            contacts.AddRange(current);
            // A collider that went away ends its contacts silently; live ones that moved apart get the exit.
            HashSet<Collider> live = new HashSet<Collider>(cols);
            foreach ((Collider a, Collider c) in old) if (!now.Contains(Key(a, c)) && live.Contains(a) && live.Contains(c)) Notify(a, c, "Exit");
            // Only Enter and Exit are sent; Unity also sends Stay messages on each step a contact
            // lasts.
            foreach ((Collider a, Collider c) in current) if (!was.Contains(Key(a, c))) Notify(a, c, "Enter");
        }
        static long Key(Collider a, Collider b) => ((long)Math.Min(a.id, b.id) << 32) | (uint)Math.Max(a.id, b.id);
        static void Notify(Collider a, Collider b, string what)
        {
            if (a.isTrigger || b.isTrigger)
            {
                EngineHost.SendToObject(a.gameObject, "OnTrigger" + what, b, true);
                EngineHost.SendToObject(b.gameObject, "OnTrigger" + what, a, true);
            }
            else
            {
                EngineHost.SendToObject(a.gameObject, "OnCollision" + what, new Collision { collider = b }, true);
                EngineHost.SendToObject(b.gameObject, "OnCollision" + what, new Collision { collider = a }, true);
            }
        }

        // The nearest collider bounds the ray meets; colliders holding the origin are not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            if (d == Vector3.zero) return false;
            bool found = false;
            foreach (Collider c in EngineHost.Components<Collider>())
            {
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Bounds b = c.bounds;
                if (b.Contains(origin) || !Slab(origin, d, b, out float t) || t > maxDistance) continue;
                maxDistance = t;
                hitInfo = new RaycastHit { collider = c };
                found = true;
            }
            return found;
        }
        static bool Slab(Vector3 o, Vector3 d, Bounds b, out float tmin)
        {
            tmin = 0;
            float tmax = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float mn = b.min[i], mx = b.max[i];
                if (Math.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < mn || o[i] > mx) return false;
                    continue;
                }
                float t1 = (mn - o[i]) / d[i], t2 = (mx - o[i]) / d[i];
                tmin = Math.Max(tmin, Math.Min(t1, t2));
                tmax = Math.Min(tmax, Math.Max(t1, t2));
                if (tmin > tmax) return false;
            }
            return true;
        }
    }
}

namespace UnityEngine.AI
{
    // Moves straight towards its destination, stopping at stoppingDistance, facing the way it goes.
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f, stoppingDistance;
        public Vector3 velocity;
        Vector3 target;
        bool hasTarget;

        public Vector3 destination { get => hasTarget ? target : transform.position; set { target = value; hasTarget = true; } }
        /// <summary>
        /// Always returns true; Unity can return false when the request fails, for example with the
        /// agent off the NavMesh.
        /// </summary>
        public bool SetDestination(Vector3 target) { destination = target; return true; }
        public float remainingDistance => hasTarget ? Vector3.Distance(transform.position, target) : 0;

        internal void Step(float dt)
        {
            velocity = Vector3.zero;
            if (!hasTarget) return;
            Vector3 d = target - transform.position;
            float dist = d.magnitude;
            if (dist <= stoppingDistance || dist < 1e-4f) return;
            Vector3 dir = d / dist;
            velocity = dir * speed;
            transform.position += dir * Math.Min(speed * dt, dist - stoppingDistance);
            Vector3 flat = new Vector3(dir.x, 0, dir.z);
            if (flat.sqrMagnitude > 1e-6f) transform.rotation = Quaternion.LookRotation(flat);
        }
    }
}
