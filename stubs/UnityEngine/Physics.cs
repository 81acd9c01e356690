// Stand-in for the Unity engine (UnityEngine): colliders, rays, raycasts, trigger messages and cameras.
// Not Unity's code: boxes are axis-aligned (a transform's rotation does not turn them), as plain as the game needs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal bool live => enabled && !destroyed && gameObject.activeInHierarchy;

        internal virtual void GetBox(out Vector3 min, out Vector3 max) { min = max = transform.position; }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            if (!live) return false;
            GetBox(out Vector3 min, out Vector3 max);
            // A ray that starts inside the box hits it at distance 0 here, whereas Unity's
            // raycasts do not detect a collider that contains the ray's origin.
            float near = 0, far = maxDistance;
            for (int i = 0; i < 3; i++)
            {
                float o = Get(ray.origin, i), d = Get(ray.direction, i), lo = Get(min, i), hi = Get(max, i);
                if (Math.Abs(d) < 1e-6f)
                {
                    if (o < lo || o > hi) return false;
                    continue;
                }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far) return false;
            }
            hitInfo = new RaycastHit { collider = this, distance = near };
            return true;
        }

        static float Get(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;

        internal bool Overlaps(Collider other)
        {
            GetBox(out Vector3 a0, out Vector3 a1);
            other.GetBox(out Vector3 b0, out Vector3 b1);
            return a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y && a0.z <= b1.z && b0.z <= a1.z;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override void GetBox(out Vector3 min, out Vector3 max)
        {
            Vector3 c = transform.TransformPoint(center), s = Vector3.Scale(transform.lossyScale, size);
            Vector3 half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2;
            min = c - half;
            max = c + half;
        }
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // The nearest hit among all live colliders.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            bool found = false;
            // No layer mask is applied, so colliders on the Ignore Raycast layer are hit too,
            // unlike Unity's default.
            foreach (Collider c in Engine.components.OfType<Collider>().ToList())
                if (c.Raycast(ray, out RaycastHit h, maxDistance) && (!found || h.distance < hitInfo.distance)) { hitInfo = h; found = true; }
            return found;
        }

        // The physics step: overlapping boxes, one of them a trigger, get OnTriggerEnter, then OnTriggerStay, then OnTriggerExit when they part.
        internal static void Step()
        {
            List<Collider> live = Engine.components.OfType<Collider>().Where(c => c.live).ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            // Pairs need no Rigidbody here, while Unity sends trigger messages only when one of
            // the two has one.
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                    if ((live[i].isTrigger || live[j].isTrigger) && live[i].gameObject != live[j].gameObject && live[i].Overlaps(live[j]))
                        now.Add((live[i], live[j]));
            HashSet<(Collider, Collider)> before = touching;
            touching = now;
            foreach ((Collider a, Collider b) in now) Message(before.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter", a, b);
            // A collider that was switched off or deactivated leaves without a message, as in Unity.
            foreach ((Collider a, Collider b) in before)
                if (!now.Contains((a, b)) && a.live && b.live) Message("OnTriggerExit", a, b);
        }

        static void Message(string message, Collider a, Collider b)
        {
            foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>().ToList()) if (!a.destroyed) m.Send(message, b);
            foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>().ToList()) if (!b.destroyed) m.Send(message, a);
        }

        internal static void Reset() => touching = new HashSet<(Collider, Collider)>();
    }

    // An orthographic camera, as tk2d's GUI cameras are.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public int cullingMask = -1;
        /// <summary>
        /// These are fixed values that can be set here, whereas in Unity pixelWidth and pixelHeight
        /// are read-only and follow the screen.
        /// </summary>
        public int pixelWidth = 1280, pixelHeight = 720;

        public Ray ScreenPointToRay(Vector3 position)
        {
            float aspect = (float)pixelWidth / pixelHeight;
            float x = (position.x / pixelWidth * 2 - 1) * orthographicSize * aspect;
            float y = (position.y / pixelHeight * 2 - 1) * orthographicSize;
            return new Ray(transform.position + transform.rotation * new Vector3(x, y, 0), transform.forward);
        }
    }
}
