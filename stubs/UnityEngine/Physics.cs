// Stand-in for the Unity engine (not rebuilt): plain physics. Every collider is a sphere around its
// transform; rigidbodies move by their velocity and fall onto a ground at y 0.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        static int ids;
        internal readonly int id = ++ids;
        public float radius = 0.5f;
        public bool enabled = true;

        internal bool Live
        {
            get { return enabled && !destroyed && gameObject.activeSelf && gameObject.inScene && !gameObject.destroyed; }
        }
    }

    public class BoxCollider : Collider { }
    public class CapsuleCollider : Collider { }

    public class CharacterController : Collider
    {
        /// <summary>
        /// The full motion is applied with no blocking or sliding, unlike Unity's
        /// CharacterController, and a hit is sent for every collider overlapping afterwards.
        /// </summary>
        public void Move(Vector3 motion)
        {
            transform.position = transform.position + motion;
            foreach (Collider c in Physics.Touching(this))
                Scene.SendToAll(gameObject, "OnControllerColliderHit", new ControllerColliderHit { gameObject = c.gameObject, collider = c });
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;

        /// <summary>
        /// Mass is taken as 1 and the frame's deltaTime is used, whereas Unity's default force mode
        /// divides by mass.
        /// </summary>
        public void AddForce(Vector3 force)
        {
            velocity = velocity + force * Time.deltaTime;
        }

        public void AddForce(float x, float y, float z)
        {
            AddForce(new Vector3(x, y, z));
        }

        /// <summary>
        /// The point is ignored: Unity adds the spin from angular velocity, but here the linear
        /// velocity is returned.
        /// </summary>
        public Vector3 GetPointVelocity(Vector3 worldPoint)
        {
            return velocity;
        }
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Vector3 normal;
    }

    public class Collision
    {
        public GameObject gameObject;
        public ContactPoint[] contacts;
    }

    public class ControllerColliderHit
    {
        public GameObject gameObject;
        public Collider collider;
    }

    public static class Physics
    {
        static readonly HashSet<long> ignored = new HashSet<long>();
        static HashSet<long> touching = new HashSet<long>();
        static readonly List<Collider> live = new List<Collider>();

        static long Key(Collider a, Collider b)
        {
            return a.id < b.id ? ((long)a.id << 32) | (uint)b.id : ((long)b.id << 32) | (uint)a.id;
        }

        static bool Overlap(Collider a, Collider b)
        {
            float r = a.radius + b.radius;
            return (a.transform.position - b.transform.position).sqrMagnitude <= r * r;
        }

        static void Gather()
        {
            live.Clear();
            foreach (GameObject g in Scene.objects)
                foreach (Component c in g.components)
                    if (c is Collider && ((Collider)c).Live)
                        live.Add((Collider)c);
        }

        internal static List<Collider> Touching(Collider self)
        {
            Gather();
            List<Collider> result = new List<Collider>();
            foreach (Collider c in live)
                if (c.transform.root != self.transform.root && !ignored.Contains(Key(self, c)) && Overlap(self, c))
                    result.Add(c);
            return result;
        }

        internal static void Step()
        {
            float dt = Time.deltaTime;
            foreach (GameObject g in Scene.objects.ToArray())
            {
                Rigidbody rb = g.GetComponent<Rigidbody>();
                if (rb == null || !g.activeSelf)
                    continue;
                if (rb.useGravity)
                    rb.velocity.y -= 9.81f * dt;
                Vector3 p = g.transform.position + rb.velocity * dt;
                if (rb.useGravity && p.y < 0)
                {
                    p.y = 0;
                    rb.velocity.y = 0;
                }
                g.transform.position = p;
            }
            Gather();
            HashSet<long> now = new HashSet<long>();
            List<Collider[]> enter = new List<Collider[]>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    long key = Key(a, b);
                    if (ignored.Contains(key) || !Overlap(a, b) || (a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null))
                        continue;
                    now.Add(key);
                    if (!touching.Contains(key))
                        enter.Add(new Collider[] { a, b });
                }
            touching = now;
            foreach (Collider[] pair in enter)
            {
                if (!pair[0].Live || !pair[1].Live)
                    continue;
                Vector3 normal = (pair[0].transform.position - pair[1].transform.position).normalized;
                Vector3 point = pair[1].transform.position + normal * pair[1].radius;
                Scene.SendToAll(pair[0].gameObject, "OnCollisionEnter", Hit(pair[1].gameObject, point, normal));
                if (pair[1].Live)
                    Scene.SendToAll(pair[1].gameObject, "OnCollisionEnter", Hit(pair[0].gameObject, point, -normal));
            }
        }

        static Collision Hit(GameObject other, Vector3 point, Vector3 normal)
        {
            return new Collision { gameObject = other, contacts = new ContactPoint[] { new ContactPoint { point = point, normal = normal } } };
        }

        internal static void Clear()
        {
            ignored.Clear();
            touching.Clear();
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            Gather();
            List<Collider> result = new List<Collider>();
            foreach (Collider c in live)
            {
                float r = radius + c.radius;
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && (c.transform.position - position).sqrMagnitude <= r * r)
                    result.Add(c);
            }
            return result.ToArray();
        }

        public static void IgnoreCollision(Collider collider1, Collider collider2)
        {
            ignored.Add(Key(collider1, collider2));
        }
    }
}
