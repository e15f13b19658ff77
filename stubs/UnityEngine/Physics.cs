// Stand-in for the Unity engine (UnityEngine): plain physics. A Collider is a box (center, size in world units) on its
// object, turned with it (the world box holding it); a Rigidbody that is not kinematic moves by its velocity, slowed
// by its drag; triggers and collisions send their messages; raycasts hit the solid boxes.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
        public bool isTrigger;
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() is Rigidbody r) return r;
                return null;
            }
        }
        internal Vector3 Min => transform.position + transform.rotation * center - Extent;
        internal Vector3 Max => transform.position + transform.rotation * center + Extent;
        // Half the size of the world box that holds the box turned with its object.
        Vector3 Extent
        {
            get
            {
                Quaternion r = transform.rotation;
                Vector3 x = r * new Vector3(size.x / 2, 0, 0), y = r * new Vector3(0, size.y / 2, 0), z = r * new Vector3(0, 0, size.z / 2);
                return new Vector3(Mathf.Abs(x.x) + Mathf.Abs(y.x) + Mathf.Abs(z.x), Mathf.Abs(x.y) + Mathf.Abs(y.y) + Mathf.Abs(z.y),
                    Mathf.Abs(x.z) + Mathf.Abs(y.z) + Mathf.Abs(z.z));
            }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float drag;
        public bool isKinematic;
        public Vector3 centerOfMass;
    }

    public class Collision
    {
        public Collider collider;
        public Vector3 relativeVelocity;
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
        static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
        // Layers 8 and up are the project's own, kept in its TagManager.
        public static string LayerToName(int layer) =>
            layer < 8 ? builtIn[layer] : layer - 8 < TagManager.layers.Length ? TagManager.layers[layer - 8] : "";
        public static int NameToLayer(string layerName)
        {
            for (int i = 0; i < 32; i++) if (layerName != "" && LayerToName(i) == layerName) return i;
            return -1;
        }
        public static int GetMask(params string[] layerNames) => layerNames.Sum(n => 1 << NameToLayer(n));
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders() => Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToList();

        internal static void Simulate(float dt)
        {
            // Bodies move only by velocity and drag, and colliding bodies are not pushed apart. No
            // gravity is applied, unlike Unity's Rigidbody, whose useGravity is on by default.
            foreach (Rigidbody r in Object.FindObjectsOfType<Rigidbody>())
                if (!r.isKinematic) r.transform.position += (r.velocity *= Mathf.Clamp01(1 - r.drag * dt)) * dt;
            List<Collider> cs = Colliders();
            touching.RemoveWhere(p => !cs.Contains(p.Item1) || !cs.Contains(p.Item2));
            for (int i = 0; i < cs.Count; i++)
                for (int j = i + 1; j < cs.Count; j++)
                {
                    Collider a = cs[i], b = cs[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (ra == rb || !(a.enabled && b.enabled)) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && !(ra && !ra.isKinematic) && !(rb && !rb.isKinematic)) continue;
                    Vector3 amin = a.Min, amax = a.Max, bmin = b.Min, bmax = b.Max;
                    bool overlap = amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z;
                    if (overlap == touching.Contains((a, b))) continue;
                    if (overlap) touching.Add((a, b));
                    else touching.Remove((a, b));
                    // Only enter and exit events exist here: triggers get no OnTriggerStay, and
                    // collisions get OnCollisionEnter alone, with no OnCollisionStay or
                    // OnCollisionExit as Unity sends.
                    if (trigger) Tell(a, b, overlap ? "OnTriggerEnter" : "OnTriggerExit", b, a);
                    else if (overlap)
                    {
                        Vector3 v = (ra ? ra.velocity : Vector3.zero) - (rb ? rb.velocity : Vector3.zero);
                        Tell(a, b, "OnCollisionEnter", new Collision { collider = b, relativeVelocity = v }, new Collision { collider = a, relativeVelocity = -v });
                    }
                }
        }

        // Messages go to both objects and to the objects holding their Rigidbodies, disabled components too.
        static void Tell(Collider a, Collider b, string message, object toA, object toB)
        {
            foreach (var (c, arg) in new[] { (a, toA), (b, toB) })
            {
                var targets = new List<GameObject> { c.gameObject };
                if (c.attachedRigidbody && c.attachedRigidbody.gameObject != c.gameObject) targets.Add(c.attachedRigidbody.gameObject);
                foreach (GameObject g in targets) g.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            }
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = ~4) =>
            Raycast(origin, direction, out _, maxDistance, layerMask);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = ~4)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            float best = maxDistance;
            // Trigger colliders are never hit here, whereas Unity's raycasts hit triggers by
            // default while Physics.queriesHitTriggers is true.
            foreach (Collider c in Colliders().Where(c => !c.isTrigger && (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                Vector3 min = c.Min, max = c.Max;
                bool miss = false;
                for (int k = 0; k < 3 && !miss; k++)
                {
                    float o = k == 0 ? origin.x : k == 1 ? origin.y : origin.z, dk = k == 0 ? d.x : k == 1 ? d.y : d.z;
                    float lo = k == 0 ? min.x : k == 1 ? min.y : min.z, hi = k == 0 ? max.x : k == 1 ? max.y : max.z;
                    if (Mathf.Abs(dk) < 1e-8f) { miss = o < lo || o > hi; continue; }
                    float t1 = (lo - o) / dk, t2 = (hi - o) / dk;
                    enter = Mathf.Max(enter, Mathf.Min(t1, t2));
                    exit = Mathf.Min(exit, Mathf.Max(t1, t2));
                }
                if (miss || enter > exit || enter < 0 || enter > best) continue;
                best = enter;
                hitInfo = new RaycastHit { point = origin + d * enter, collider = c };
            }
            return hitInfo.collider != null;
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = ~4) =>
            Raycast(start, end - start, out hitInfo, (end - start).magnitude, layerMask);
    }
}
