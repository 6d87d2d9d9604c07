// Stand-in for the Unity engine: time, logging, resources, scenes, input and plain physics.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        static float scale = 1f;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get { return scale; } set { scale = value < 0 ? 0 : value; } }
    }

    public static class Debug
    {
        public static void Log(object message) { StandIn.log(message == null ? "Null" : message.ToString()); }
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            // Reading the path creates the folder every time and returns the value the host set
            // from --data, unlike Unity's fixed per-platform path.
            get { System.IO.Directory.CreateDirectory(StandIn.persistentDataPath); return StandIn.persistentDataPath; }
        }
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }
    }

    public static class Handheld
    {
        /// <summary>
        /// Empty here: nothing vibrates, unlike Unity on a handheld device.
        /// </summary>
        public static void Vibrate() { }
    }

    public static class RenderSettings
    {
        public static bool fog;
        public static float fogStartDistance;
    }

    public class AsyncOperation { }

    public static class Resources
    {
        public static Object Load(string path) { return StandIn.LoadAsset(path); }
        public static T Load<T>(string path) where T : Object { return StandIn.LoadAsset(path) as T; }
        /// <summary>
        /// Frees nothing and returns at once.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public static class Physics
    {
        static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static void IgnoreCollision(Collider a, Collider b, bool ignore = true)
        {
            if (a == null || b == null) return;
            if (ignore) { ignored.Add((a, b)); ignored.Add((b, a)); }
            else { ignored.Remove((a, b)); ignored.Remove((b, a)); }
        }

        /// <summary>
        /// Overlap is judged only by world-aligned boxes, and bodies are never pushed apart. Only
        /// OnTriggerEnter, OnTriggerStay and OnCollisionEnter are sent, never the Exit messages or
        /// OnCollisionStay that Unity sends.
        /// </summary>
        internal static void Step(float dt)
        {
            List<Collider> colliders = new List<Collider>();
            foreach (GameObject g in StandIn.All())
            {
                if (!g.activeInHierarchy) continue;
                foreach (Component c in g.components)
                {
                    if (c is Rigidbody rb && !rb.isKinematic && !rb.destroyed)
                    {
                        rb.transform.position += rb.velocity * dt;
                        if (rb.drag > 0) rb.velocity *= Mathf.Clamp01(1f - rb.drag * dt);
                    }
                    if (c is Collider col && col.enabled && !col.destroyed) colliders.Add(col);
                }
            }
            ignored.RemoveWhere(p => p.Item1.destroyed || p.Item2.destroyed);

            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            List<(Collider, Collider)> pairs = new List<(Collider, Collider)>();
            int n = colliders.Count;
            Vector3[] mins = new Vector3[n], maxs = new Vector3[n];
            Rigidbody[] bodies = new Rigidbody[n];
            for (int i = 0; i < n; i++)
            {
                colliders[i].box(out mins[i], out maxs[i]);
                bodies[i] = colliders[i].attachedRigidbody;
            }
            for (int i = 0; i < n; i++)
            {
                Collider a = colliders[i];
                Vector3 amin = mins[i], amax = maxs[i];
                for (int j = i + 1; j < n; j++)
                {
                    Collider b = colliders[j];
                    Vector3 bmin = mins[j], bmax = maxs[j];
                    if (amin.x > bmax.x || bmin.x > amax.x || amin.y > bmax.y || bmin.y > amax.y || amin.z > bmax.z || bmin.z > amax.z) continue;
                    if (a.gameObject == b.gameObject) continue;
                    if (ReferenceEquals(bodies[i], null) && ReferenceEquals(bodies[j], null) || ReferenceEquals(bodies[i], bodies[j])) continue;
                    if (ignored.Contains((a, b))) continue;
                    now.Add((a, b));
                    pairs.Add((a, b));
                }
            }
            HashSet<(Collider, Collider)> before = touching;
            touching = now;
            foreach ((Collider a, Collider b) in pairs)
            {
                bool entered = !before.Contains((a, b));
                if (a.isTrigger || b.isTrigger)
                {
                    string m = entered ? "OnTriggerEnter" : "OnTriggerStay";
                    Deliver(a, m, b);
                    Deliver(b, m, a);
                }
                else if (entered)
                {
                    Deliver(a, "OnCollisionEnter", new Collision { collider = b });
                    Deliver(b, "OnCollisionEnter", new Collision { collider = a });
                }
            }
        }

        static void Deliver(Collider to, string message, object arg)
        {
            if (to.destroyed || !to.gameObject.activeInHierarchy || (arg is Collider c && c.destroyed)) return;
            foreach (Component comp in to.gameObject.components.ToArray())
                if (comp is MonoBehaviour mb && !mb.destroyed) StandIn.Send(mb, message, arg);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { StandIn.RequestScene(sceneName); }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}
