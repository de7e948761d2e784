// Stand-in for Unity's physics: sphere colliders, a rigidbody's gravity switch, Physics.OverlapSphere by layer mask, and the
// OnTriggerEnter/Stay/Exit messages between overlapping colliders, one of them a trigger and one
// with a Rigidbody, each frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal virtual float WorldRadius { get { return 0; } }
        internal Vector3 WorldCenter { get { return transform.position; } }

        internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
    }

    /// <summary>
    /// Keeps the gravity switch a body is given; the stand-in moves nothing by itself.
    /// </summary>
    public class Rigidbody : Component
    {
        public bool useGravity = true;
    }

    public static class Physics
    {
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static Collider[] All()
        {
            return EngineLoop.SceneObjects().SelectMany(g => g.GetComponents<Collider>()).Where(c => c.Live).ToArray();
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1)
        {
            return All().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0
                && Vector3.Distance(c.WorldCenter, position) <= radius + c.WorldRadius).ToArray();
        }

        /// <summary>
        /// Sends the trigger messages of this frame to the behaviours on both objects.
        /// </summary>
        internal static void StepTriggers()
        {
            Collider[] all = All();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider a = all[i], b = all[j];
                    // As in Unity, a trigger pair needs a Rigidbody on one side.
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject
                        && (a.GetComponentInParent<Rigidbody>() != null || b.GetComponentInParent<Rigidbody>() != null)
                        && Vector3.Distance(a.WorldCenter, b.WorldCenter) <= a.WorldRadius + b.WorldRadius)
                        now.Add((a, b));
                }
            foreach ((Collider a, Collider b) in now)
                Notify(a, b, touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach ((Collider a, Collider b) in touching.ToArray())
                if (!now.Contains((a, b)))
                    Notify(a, b, "OnTriggerExit");
            touching = now;
        }

        static void Notify(Collider a, Collider b, string message)
        {
            foreach (MonoBehaviour mb in a.gameObject.GetComponents<MonoBehaviour>())
                if (mb.isActiveAndEnabled && mb.awoken)
                    EngineLoop.Send(mb, message, b);
            foreach (MonoBehaviour mb in b.gameObject.GetComponents<MonoBehaviour>())
                if (mb.isActiveAndEnabled && mb.awoken)
                    EngineLoop.Send(mb, message, a);
        }
    }
}
