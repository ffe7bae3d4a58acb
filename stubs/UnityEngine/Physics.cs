// A stand-in for the Unity engine, written for this project: sphere colliders, rays, a ground
// at y = 0 for character controllers, and trigger stays.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Every collider here is a sphere of radius round its object's position.</summary>
    public class Collider : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public class SphereCollider : Collider
    {
    }

    public class CharacterController : Collider
    {
        /// <summary>Moves by motion and stops on the ground, where y = 0 under the collider.</summary>
        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 p = transform.position + motion;
            CollisionFlags flags = CollisionFlags.None;
            if (p.y <= radius)
            {
                p.y = radius;
                flags = CollisionFlags.CollidedBelow;
            }
            transform.position = p;
            return flags;
        }
    }

    [Flags]
    public enum CollisionFlags { None = 0, CollidedBelow = 4 }

    public class Rigidbody : Component
    {
        public bool freezeRotation;
    }

    public struct RaycastHit
    {
        public float distance;
        public Vector3 point;
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>The nearest hit along the ray.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            hitInfo.distance = float.PositiveInfinity;
            foreach (RaycastHit hit in RaycastAll(origin, direction, float.PositiveInfinity))
                if (hit.distance < hitInfo.distance) hitInfo = hit;
            return hitInfo.collider != null;
        }

        /// <summary>
        /// Each collider the ray meets within maxDistance. Triggers are not met, nor a collider
        /// that the ray starts inside.
        /// </summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
        {
            Vector3 d = direction.normalized;
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                Vector3 o = origin - c.transform.position;
                float b = Vector3.Dot(o, d), inside = Vector3.Dot(o, o) - c.radius * c.radius;
                float t = -b - Mathf.Sqrt(b * b - inside);
                if (c.isTrigger || inside <= 0 || !(t >= 0 && t <= maxDistance)) continue;
                RaycastHit hit = new RaycastHit();
                hit.collider = c;
                hit.distance = t;
                hit.point = origin + d * t;
                hits.Add(hit);
            }
            return hits.ToArray();
        }

        /// <summary>Sends OnTriggerStay to a trigger's object for each other collider that overlaps it.</summary>
        internal static void Stay()
        {
            Collider[] all = Object.FindObjectsOfType<Collider>();
            foreach (Collider trigger in all)
                foreach (Collider other in all)
                    if (trigger.isTrigger && !other.isTrigger && trigger && other && other.gameObject != trigger.gameObject
                        && Vector3.Distance(trigger.transform.position, other.transform.position) < trigger.radius + other.radius)
                        trigger.gameObject.Send("OnTriggerStay", SendMessageOptions.DontRequireReceiver, other);
        }
    }
}
