// Stand-in for the Unity engine: built-in components. They hold their state plainly; nothing is rendered or heard.
using System;
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Color backgroundColor;
        /// <summary>
        /// The size is fixed at 1080 by 1920 here, unlike Unity, where the pixel size follows the
        /// screen or the target texture.
        /// </summary>
        public int pixelWidth = 1080;
        public int pixelHeight = 1920;

        public static Camera main
        {
            get
            {
                foreach (GameObject g in StandIn.All())
                    if (g.tag == "MainCamera" && g.activeInHierarchy)
                    {
                        Camera c = g.GetComponent<Camera>();
                        if (c != null && c.enabled) return c;
                    }
                return null;
            }
        }

        // The play field (x right, z up) seen from above: 14 units across the screen's width.
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float k = pixelWidth / 14f;
            // Ignores the camera's rotation, field of view and projection, unlike Unity. For
            // example, a point 7 units right of the camera maps to x = 540 + 7·1080/14 = 1080, the
            // screen's right edge, and z is the plain distance.
            return new Vector3(pixelWidth * 0.5f + (p.x - c.x) * k, pixelHeight * 0.5f + (p.z - c.z) * k, Vector3.Distance(p, c));
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
        public Color color = Color.white;
    }


    public class Texture : Object { }

    public class Texture2D : Texture
    {
        /// <summary>
        /// The size arguments are dropped, whereas a Unity Texture2D keeps them as width and
        /// height.
        /// </summary>
        public Texture2D(int width, int height) { }
    }

    public class Sprite : Object
    {
        // Stand-in only: a blank sprite with a name.
        public Sprite(string name) { this.name = name; }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)Activator.CreateInstance(typeof(T), true); }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly HashSet<string> keywords = new HashSet<string>();

        // Stand-in only: a blank material with a name.
        public Material(string name) { this.name = name; }
        public Material(Material source) { name = source.name; color = source.color; foreach (var p in source.colors) colors[p.Key] = p.Value; }

        public Color GetColor(string property) { Color c; return property == "_Color" || !colors.TryGetValue(property, out c) ? color : c; }
        public void SetColor(string property, Color value) { if (property == "_Color") color = value; else colors[property] = value; }
        public void EnableKeyword(string keyword) { keywords.Add(keyword); }
    }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material[] m_Materials = new Material[0];
        public Bounds bounds;
        public bool receiveShadows = true;
        public ShadowCastingMode shadowCastingMode = ShadowCastingMode.On;
        bool instanced;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

        void Instance()
        {
            if (instanced) return;
            instanced = true;
            for (int i = 0; i < m_Materials.Length; i++)
                if (m_Materials[i] != null) m_Materials[i] = new Material(m_Materials[i]);
        }

        public Material material
        {
            get { Instance(); return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; }
        }
        public Material[] materials
        {
            get { Instance(); return (Material[])m_Materials.Clone(); }
            set { m_Materials = (Material[])value.Clone(); instanced = true; }
        }
        public Material[] sharedMaterials { get { return (Material[])m_Materials.Clone(); } set { m_Materials = (Material[])value.Clone(); } }
    }

    public class MeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        public bool useWorldSpace = true;
        public float startWidth, endWidth;
        public Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
    }

    public class ParticleSystem : Component
    {
        bool playing;
        internal Color startColor = Color.white;

        public struct MainModule
        {
            internal ParticleSystem system;
            public Color startColor { get { return system.startColor; } set { system.startColor = value; } }
        }

        public MainModule main { get { return new MainModule { system = this }; } }
        /// <summary>
        /// Play and Stop only flip a flag and Clear does nothing, so no particles are emitted and
        /// no particle collisions arise, unlike Unity.
        /// </summary>
        public void Play() { playing = true; }
        public void Stop() { playing = false; }
        public void Clear() { }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        string state;

        public void SetBool(string name, bool value) { bools[name] = value; }
        /// <summary>
        /// Play and SetBool only store values; no state machine runs and nothing is animated,
        /// unlike Unity.
        /// </summary>
        public void Play(string stateName) { state = stateName; }
        public void StopPlayback() { state = null; }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = lengthSamples / (float)frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        static readonly List<AudioSource> sounding = new List<AudioSource>();
        public AudioClip clip;
        public bool loop;
        [SerializeField] float m_Volume = 1f;
        float elapsed;
        bool playing;

        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
        public bool isPlaying { get { return playing && !destroyed && (loop || clip == null || elapsed < clip.length); } }

        public void Play() { elapsed = 0f; playing = true; if (!sounding.Contains(this)) sounding.Add(this); }
        public void Stop() { playing = false; sounding.Remove(this); }

        internal static void Advance(float dt)
        {
            foreach (AudioSource s in sounding.ToArray())
            {
                s.elapsed += dt;
                if (!s.isPlaying) { s.playing = false; sounding.Remove(s); }
            }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public float drag;

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 d = transform.position - explosionPosition;
            float falloff = explosionRadius > 0 ? Mathf.Clamp01(1f - d.magnitude / explosionRadius) : 1f;
            // Mass is ignored here and velocity changes directly by force × falloff ×
            // fixedDeltaTime, unlike Unity, which divides the force by the body's mass.
            velocity += d.normalized * (explosionForce * falloff * Time.fixedDeltaTime);
        }
    }

    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool isTrigger;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        /// <summary>
        /// MeshCollider has no override, so it tests as a unit box around its transform rather than
        /// as its mesh, unlike Unity.
        /// </summary>
        internal virtual void box(out Vector3 min, out Vector3 max) { Box(Vector3.zero, Vector3.one, out min, out max); }

        // The world-aligned box around the collider's box, turned and scaled with its transform.
        protected void Box(Vector3 center, Vector3 size, out Vector3 min, out Vector3 max)
        {
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = -min;
            for (int i = 0; i < 8; i++)
            {
                Vector3 p = transform.TransformPoint(center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1)));
                min = new Vector3(System.Math.Min(min.x, p.x), System.Math.Min(min.y, p.y), System.Math.Min(min.z, p.z));
                max = new Vector3(System.Math.Max(max.x, p.x), System.Math.Max(max.y, p.y), System.Math.Max(max.z, p.z));
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override void box(out Vector3 min, out Vector3 max) { Box(center, size, out min, out max); }
    }

    public class MeshCollider : Collider { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }

    public class EventSystem : MonoBehaviour
    {
        internal static GameObject selected;
        public static EventSystem current { get; private set; }
        public GameObject currentSelectedGameObject { get { return selected; } }
        void OnEnable() { current = this; }
    }
}

namespace UnityEngine.PostProcessing
{
    public class PostProcessingProfile : ScriptableObject { }

    public class PostProcessingBehaviour : MonoBehaviour
    {
        public PostProcessingProfile profile;
    }
}
