// A stand-in for Unity's physics and camera, not Unity: plain axis-aligned boxes, gravity, push-out with
// friction, trigger messages, raycasts and a perspective camera ray; only what src/ and the example host call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly string[] builtInLayers = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
        internal int value;

        public static implicit operator int(LayerMask mask) => mask.value;

        public static implicit operator LayerMask(int value) => new LayerMask { value = value };

        public static int NameToLayer(string layerName) => Array.IndexOf(builtInLayers, layerName);
    }

    public struct Ray
    {
        internal Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction * (1 / direction.magnitude);
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
    }

    public enum ForceMode
    {
        VelocityChange
    }

    /// <summary>
    /// Bounds are axis-aligned boxes built from center, size and the absolute scale, so rotation is
    /// ignored, unlike Unity, whose colliders turn with their transform.
    /// </summary>
    public class Collider : Behaviour
    {
        public bool isTrigger;
        public Vector3 center;

        internal virtual Vector3 size3 => default;

        Vector3 half
        {
            get
            {
                Vector3 scale = transform.localScale;
                return new Vector3(size3.x * Math.Abs(scale.x), size3.y * Math.Abs(scale.y), size3.z * Math.Abs(scale.z)) * 0.5f;
            }
        }

        internal Vector3 min => transform.position + center - half;

        internal Vector3 max => transform.position + center + half;

        internal bool Overlaps(Collider other)
        {
            Vector3 aMin = min, aMax = max, bMin = other.min, bMax = other.max;
            return aMin.x < bMax.x && aMax.x > bMin.x && aMin.y < bMax.y && aMax.y > bMin.y && aMin.z < bMax.z && aMax.z > bMin.z;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal override Vector3 size3 => size;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        /// <summary>
        /// The sphere is tested as its bounding cube, not as a true sphere as in Unity.
        /// </summary>
        internal override Vector3 size3 => new Vector3(radius, radius, radius) * 2;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float maxAngularVelocity = 7;
        public bool useGravity = true;

        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            angularVelocity += transform.rotation * torque;
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The vertical field of view is fixed at 60 degrees and the aspect is read from Screen
        /// once, unlike Unity, which uses each camera's own fieldOfView and aspect.
        /// </summary>
        static readonly float tanHalfFov = (float)Math.Tan(Math.PI / 6), aspect = (float)Screen.width / Screen.height;

        /// <summary>
        /// The first active camera tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.objects.Where(o => o.activeSelf && o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        public Ray ScreenPointToRay(Vector3 pos)
        {
            Vector3 local = new Vector3((pos.x / Screen.width * 2 - 1) * tanHalfFov * aspect, (pos.y / Screen.height * 2 - 1) * tanHalfFov, 1);
            return new Ray(transform.position, transform.rotation * local);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = transform.rotation.inverse * (position - transform.position);
            return new Vector3((p.x / (p.z * tanHalfFov * aspect) + 1) * Screen.width / 2, (p.y / (p.z * tanHalfFov) + 1) * Screen.height / 2, p.z);
        }
    }

    public static class Physics
    {
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders()
        {
            return Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<Collider>().Where(c => c.enabled).ToList();
        }

        /// <summary>
        /// The nearest collider, triggers included, on a layer in the mask.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            float nearest = maxDistance;
            foreach (Collider c in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                Vector3 min = c.min, max = c.max;
                // Since enter starts at 0, a ray whose origin is inside a box hits it at the
                // origin, unlike Unity, where a raycast does not detect a collider that contains
                // its origin.
                float enter = 0, exit = nearest;
                for (int a = 0; a < 3; a++)
                {
                    float o = ray.origin[a], d = ray.direction[a];
                    if (d == 0)
                    {
                        exit = o < min[a] || o > max[a] ? -1 : exit;
                        continue;
                    }
                    float t1 = (min[a] - o) / d, t2 = (max[a] - o) / d;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter <= exit)
                {
                    nearest = enter;
                    hitInfo = new RaycastHit { collider = c, point = ray.origin + ray.direction * enter };
                }
            }
            return hitInfo.collider != null;
        }

        /// <summary>
        /// Once a frame: moves the bodies, pushes them out of solid colliders that have no body, then sends the
        /// trigger messages.
        /// </summary>
        internal static void Step()
        {
            // Runs once a frame on Time.deltaTime rather than on Unity's fixed step, never lets
            // two bodies collide with each other, and sends no OnTriggerExit, all unlike Unity.
            List<Collider> colliders = Colliders();
            List<Collider> walls = colliders.FindAll(c => !c.isTrigger && c.GetComponent<Rigidbody>() == null);
            foreach (Rigidbody body in Engine.objects.Where(o => o.activeSelf).Select(o => o.GetComponent<Rigidbody>()).Where(b => b != null).ToList())
            {
                Move(body);
                Collider solid = colliders.Find(c => c.gameObject == body.gameObject && !c.isTrigger);
                foreach (Collider wall in walls)
                {
                    if (solid != null && solid.Overlaps(wall))
                    {
                        PushOut(body, solid, wall);
                    }
                }
            }

            var now = new List<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger)
                        && (a.GetComponent<Rigidbody>() != null || b.GetComponent<Rigidbody>() != null) && a.Overlaps(b))
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach ((Collider a, Collider b) in now)
            {
                string message = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                a.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(s => s.Send(message, b));
                b.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(s => s.Send(message, a));
            }
            touching = new HashSet<(Collider, Collider)>(now);
        }

        static void Move(Rigidbody body)
        {
            if (body.useGravity)
            {
                body.velocity.y -= 9.81f * Time.deltaTime;
            }
            body.transform.position += body.velocity * Time.deltaTime;
            // No angular drag slows the spin here, unlike Unity's default of 0.05.
            float spin = body.angularVelocity.magnitude;
            if (spin > body.maxAngularVelocity)
            {
                body.angularVelocity = body.angularVelocity * (body.maxAngularVelocity / spin);
                spin = body.maxAngularVelocity;
            }
            if (spin > 0)
            {
                float degrees = (float)(spin * Time.deltaTime * 180 / Math.PI);
                body.transform.rotation = Quaternion.AngleAxis(degrees, body.angularVelocity * (1 / spin)) * body.transform.rotation;
            }
        }

        /// <summary>
        /// Out along the axis of least overlap; the speed into the wall is removed, and 0.6 times it is taken
        /// off the sliding speed.
        /// </summary>
        static void PushOut(Rigidbody body, Collider solid, Collider wall)
        {
            Vector3 min = solid.min, max = solid.max, wallMin = wall.min, wallMax = wall.max;
            int axis = 0;
            for (int a = 1; a < 3; a++)
            {
                if (Math.Min(max[a], wallMax[a]) - Math.Max(min[a], wallMin[a]) < Math.Min(max[axis], wallMax[axis]) - Math.Max(min[axis], wallMin[axis]))
                {
                    axis = a;
                }
            }
            bool outward = min[axis] + max[axis] > wallMin[axis] + wallMax[axis];
            Vector3 position = body.transform.position;
            position[axis] += outward ? wallMax[axis] - min[axis] : wallMin[axis] - max[axis];
            body.transform.position = position;

            Vector3 velocity = body.velocity;
            float into = outward ? -velocity[axis] : velocity[axis];
            if (into > 0)
            {
                velocity[axis] = 0;
                float sliding = velocity.magnitude;
                if (sliding > 0)
                {
                    velocity = velocity * (Math.Max(0, sliding - 0.6f * into) / sliding);
                }
                body.velocity = velocity;
            }
        }
    }
}
