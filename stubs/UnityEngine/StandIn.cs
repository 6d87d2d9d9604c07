// Stand-in for the Unity engine: the player loop. The members of StandIn are stand-in-only calls
// for the program that plays the Unity player's part (register scenes and assets, step frames, deliver input).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class StandIn
    {
        /// <summary>
        /// Each Frame advances time by exactly this amount times Time.timeScale, so Time.deltaTime
        /// is fixed here, while in Unity it is the measured length of the last frame.
        /// </summary>
        public const float FRAME = 0.02f;
        public static string persistentDataPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "WvZ");
        public static Action<string> log = Console.WriteLine;

        internal static bool building, buildingPrefab;
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static readonly List<Behaviour> startQueue = new List<Behaviour>();
        static string pendingScene;
        public static string sceneName { get; private set; }

        // ---- registration (stand-in only) ----
        public static void RegisterScene(string path, Action build) { scenes[path] = build; }

        public static GameObject Prefab(string path, Func<GameObject> build)
        {
            bool b = building, p = buildingPrefab;
            building = buildingPrefab = true;
            GameObject root = build();
            building = b; buildingPrefab = p;
            Normalize(root);
            assets[path] = root;
            return root;
        }

        public static T Asset<T>(string path, T asset) where T : Object { assets[path] = asset; return asset; }
        internal static Object LoadAsset(string path) { Object o; return assets.TryGetValue(path, out o) ? o : null; }

        // ---- scenes ----
        internal static void RequestScene(string path) { pendingScene = path; }

        public static void LoadScene(string path)
        {
            foreach (GameObject r in roots.ToArray())
                if (!r.kept && !r.destroyed) DestroyNow(r);
            startQueue.RemoveAll(b => b.destroyed);
            invokes.RemoveAll(i => i.target.destroyed);
            delayed.RemoveAll(d => d.Key.destroyed);
            List<GameObject> before = new List<GameObject>(roots);
            sceneName = path;
            building = true;
            // A path that was never registered throws KeyNotFoundException here, after the current
            // scene has already been destroyed, while Unity instead logs an error that the scene
            // is not in the build settings.
            try { scenes[path](); }
            finally { building = false; }
            foreach (GameObject r in roots.ToArray())
                if (!before.Contains(r)) { Normalize(r); if (r.activeInHierarchy) Activate(r); }
        }

        // ---- hierarchy ----
        internal static void AddRoot(GameObject g) { if (!g.isPrefab && !roots.Contains(g)) roots.Add(g); }
        internal static void RemoveRoot(GameObject g) { roots.Remove(g); }
        public static GameObject[] Roots() { return roots.ToArray(); }

        public static IEnumerable<GameObject> All()
        {
            foreach (GameObject r in roots.ToArray())
                foreach (GameObject g in Walk(r)) yield return g;
        }

        static IEnumerable<GameObject> Walk(GameObject g)
        {
            if (g.destroyed) yield break;
            yield return g;
            foreach (Transform c in g.transform.children.ToArray())
                foreach (GameObject d in Walk(c.gameObject)) yield return d;
        }

        // ---- messages ----
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        static MethodInfo Method(Type type, string name)
        {
            MethodInfo m;
            if (methods.TryGetValue((type, name), out m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length <= 1) { m = mi; break; }
                if (m != null) break;
            }
            methods[(type, name)] = m;
            return m;
        }

        public static bool Send(Component target, string name, object arg = null)
        {
            MethodInfo m = Method(target.GetType(), name);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 1 && arg is GameObject other && !ps[0].ParameterType.IsInstanceOfType(other))
            {
                Collider c = other.GetComponent<Collider>();
                arg = ps[0].ParameterType == typeof(Collision) ? new Collision { collider = c } : (object)c;
            }
            try { m.Invoke(target, ps.Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
            catch (Exception e) { LogException(e); }
            return true;
        }

        internal static void LogException(Exception e)
        {
            log(e.GetType().FullName + ": " + e.Message);
            foreach (string line in (e.StackTrace ?? string.Empty).Split('\n'))
                if (!line.Contains("System.Reflection") && !line.Contains("InvokeStub")) log(line.TrimEnd());
        }

        // ---- life cycle ----
        internal static void Wake(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b == null || b.destroyed) return;
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Enable(b);
        }

        internal static void Enable(Behaviour b)
        {
            if (b.enabledCalled) return;
            b.enabledCalled = true;
            Send(b, "OnEnable");
            if (!b.started && !b.startQueued) { b.startQueued = true; startQueue.Add(b); }
        }

        internal static void Disable(Behaviour b)
        {
            if (!b.enabledCalled) return;
            b.enabledCalled = false;
            Send(b, "OnDisable");
        }

        internal static void Activate(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
            {
                if (!g.activeInHierarchy) return;
                Wake(c);
            }
            foreach (Transform t in g.transform.children.ToArray())
                if (t.gameObject.activeSelf && g.activeInHierarchy) Activate(t.gameObject);
        }

        internal static void Deactivate(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
                if (c is Behaviour b) Disable(b);
            foreach (Transform t in g.transform.children.ToArray())
                if (t.gameObject.activeSelf) Deactivate(t.gameObject);
        }

        // ---- destruction ----
        static readonly List<KeyValuePair<Object, float>> delayed = new List<KeyValuePair<Object, float>>();

        internal static void ScheduleDestroy(Object o, float t)
        {
            // Destroying a prefab, or a component of one, is silently ignored here, while Unity
            // refuses to destroy assets and logs an error.
            if (o is GameObject g && g.isPrefab || o is Component c && c.gameObject.isPrefab) return;
            delayed.Add(new KeyValuePair<Object, float>(o, Time.time + t));
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            GameObject g = o as GameObject;
            if (g != null)
            {
                foreach (Transform t in g.transform.children.ToArray()) DestroyNow(t.gameObject);
                foreach (Component c in g.components.ToArray()) if (c is Behaviour) DestroyComponent(c);
                foreach (Component c in g.components.ToArray()) if (!c.destroyed) c.destroyed = true;
                if (g.transform.parentT != null) g.transform.parentT.children.Remove(g.transform);
                else roots.Remove(g);
                g.destroyed = true;
                return;
            }
            if (o is Transform) { DestroyNow(((Transform)o).gameObject); return; }
            if (o is Component comp) { DestroyComponent(comp); comp.gameObject.components.Remove(comp); return; }
            o.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is Behaviour b)
            {
                if (b.gameObject.activeInHierarchy) Disable(b);
                if (b.awoken) Send(b, "OnDestroy");
                CancelInvokes(b as MonoBehaviour, null);
            }
            c.destroyed = true;
        }

        // ---- invokes ----
        class Pending { public MonoBehaviour target; public string name; public float due, rate; }
        static readonly List<Pending> invokes = new List<Pending>();

        internal static void AddInvoke(MonoBehaviour mb, string name, float time, float rate)
        {
            invokes.Add(new Pending { target = mb, name = name, due = Time.time + time, rate = rate });
        }

        internal static void CancelInvokes(MonoBehaviour mb, string name)
        {
            if (mb == null) return;
            invokes.RemoveAll(i => ReferenceEquals(i.target, mb) && (name == null || i.name == name));
        }

        static void RunInvokes()
        {
            for (int guard = 0; guard < 100; guard++)
            {
                Pending next = null;
                foreach (Pending p in invokes)
                    if (p.due <= Time.time + 1e-5f && (next == null || p.due < next.due)) next = p;
                if (next == null) return;
                if (next.rate > 0f) next.due += next.rate;
                else invokes.Remove(next);
                if (next.target.destroyed) { invokes.Remove(next); continue; }
                Send(next.target, next.name);
            }
        }

        // ---- the frame ----
        static float fixedAccumulator;

        public static void Frame()
        {
            Time.deltaTime = FRAME * Time.timeScale;
            Time.time += Time.deltaTime;

            fixedAccumulator += Time.deltaTime;
            for (int n = 0; Time.fixedDeltaTime > 0f && fixedAccumulator >= Time.fixedDeltaTime - 1e-6f && n < 10; n++)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                float dt = Time.deltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                ForEachBehaviour("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
                Time.deltaTime = dt;
                RunDestroys();
            }
            if (fixedAccumulator > Time.fixedDeltaTime) fixedAccumulator = 0f;

            for (bool more = true; more;)
            {
                more = false;
                foreach (Behaviour b in startQueue.ToArray())
                {
                    if (b.destroyed) { startQueue.Remove(b); continue; }
                    if (b.enabled && b.gameObject.activeInHierarchy && !b.started)
                    {
                        b.started = more = true;
                        startQueue.Remove(b);
                        Send(b, "Start");
                    }
                }
            }
            ForEachBehaviour("Update");
            RunInvokes();
            ForEachBehaviour("LateUpdate");
            AudioSource.Advance(FRAME);

            RunDestroys();

            if (pendingScene != null)
            {
                string s = pendingScene;
                pendingScene = null;
                LoadScene(s);
            }
        }

        static void RunDestroys()
        {
            for (int i = 0; i < delayed.Count; i++)
                if (delayed[i].Value <= Time.time + 1e-5f)
                {
                    Object o = delayed[i].Key;
                    delayed.RemoveAt(i--);
                    if (!o.destroyed) DestroyNow(o);
                }
        }

        static void ForEachBehaviour(string message)
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (GameObject g in All())
                if (g.activeInHierarchy)
                    foreach (Component c in g.components)
                        if (c is MonoBehaviour b && b.started && b.enabled) list.Add(b);
            foreach (Behaviour b in list)
                if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy) Send(b, message);
        }

        // ---- input (stand-in only) ----
        public static void PointerDown(GameObject g)
        {
            EventSystems.PointerEventData e = new EventSystems.PointerEventData();
            foreach (Component c in g.components.ToArray())
                if (c is EventSystems.IPointerDownHandler h && IsLive(c)) Guard(() => h.OnPointerDown(e));
        }

        public static void PointerUp(GameObject g)
        {
            EventSystems.PointerEventData e = new EventSystems.PointerEventData();
            foreach (Component c in g.components.ToArray())
                if (c is EventSystems.IPointerUpHandler h && IsLive(c)) Guard(() => h.OnPointerUp(e));
        }

        static bool IsLive(Component c) { return !c.destroyed && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled); }

        static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e) { LogException(e); }
        }

        public static void Press(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            // OnMouseDown and OnMouseUp are sent whether or not the object has a collider, unlike
            // Unity, which sends them only to objects with a collider.
            if (g.GetComponent<UI.Button>() != null || HasHandler(g)) PointerDown(g);
            else g.SendMessage("OnMouseDown");
        }

        public static void Release(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            if (g.GetComponent<UI.Button>() != null || HasHandler(g)) PointerUp(g);
            else g.SendMessage("OnMouseUp");
        }

        static bool HasHandler(GameObject g) { return g.GetComponent<EventSystems.IPointerDownHandler>() != null || g.GetComponent<EventSystems.IPointerUpHandler>() != null; }

        public static void Click(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            EventSystems.EventSystem.selected = g;
            UI.Button b = g.GetComponent<UI.Button>();
            if (b == null && !HasHandler(g)) { g.SendMessage("OnMouseDown"); g.SendMessage("OnMouseUp"); return; }
            PointerDown(g);
            PointerUp(g);
            if (b != null && b.enabled && g.activeInHierarchy) Guard(b.onClick.Invoke);
        }

        public static void Drag(GameObject g, float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            if (g.activeInHierarchy) g.SendMessage("OnMouseDrag");
        }

        // ---- Instantiate ----
        internal static T Clone<T>(T original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation) where T : Object
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                Object copy = original.Copy();
                copy.name = original.name + "(Clone)";
                return (T)copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            bool b = building;
            building = true;
            GameObject clone;
            try { clone = CloneTree(src, map); }
            finally { building = b; }
            clone.name = src.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            Transform t = clone.transform;
            if (parent != null)
            {
                t.parentT = parent;
                parent.children.Add(t);
                if (worldStays) { t.position = src.transform.position; t.rotation = src.transform.rotation; }
            }
            else roots.Add(clone);
            if (position.HasValue) t.position = position.Value;
            if (rotation.HasValue) t.rotation = rotation.Value;
            if (clone.activeInHierarchy && !building) Activate(clone);
            return original is GameObject ? (T)(Object)clone : (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(src.name);
            roots.Remove(g);
            g.isPrefab = buildingPrefab;
            g.tag = src.tag;
            g.layer = src.layer;
            g.active = src.activeSelf;
            Transform st = src.transform;
            if (st is RectTransform srt)
            {
                // Only sizeDelta is carried over from the source RectTransform, besides the local
                // position, rotation and scale set below, while Unity copies every RectTransform
                // property, such as anchors and pivot.
                RectTransform rt = new RectTransform { go = g, sizeDelta = srt.sizeDelta };
                g.components[0] = rt;
            }
            Transform t = g.transform;
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            map[src] = g;
            map[st] = t;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.go = g;
                g.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in st.children)
            {
                if (child.destroyed) continue;
                GameObject cg = CloneTree(child.gameObject, map);
                cg.transform.parentT = t;
                t.children.Add(cg.transform);
            }
            return g;
        }

        // ---- serialized fields ----
        static readonly Dictionary<Type, List<FieldInfo>> serialized = new Dictionary<Type, List<FieldInfo>>();

        static List<FieldInfo> SerializedFields(Type type)
        {
            List<FieldInfo> list;
            if (serialized.TryGetValue(type, out list)) return list;
            list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && !f.IsNotSerialized && IsSerializable(f.FieldType))
                        list.Add(f);
            serialized[type] = list;
            return list;
        }

        static bool IsSerializable(Type t)
        {
            if (typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // Arrays of arrays or of lists, and lists of lists, count as serializable here, while
            // Unity serializes no nested containers and skips such fields.
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
            // Structs outside the UnityEngine namespace are never copied here, while Unity also
            // serializes user structs marked Serializable.
            if (t.IsValueType) return t.Namespace == "UnityEngine";
            return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
                f.SetValue(to, CopyValue(f.FieldType, f.GetValue(from), map));
        }

        static object CopyValue(Type type, object v, Dictionary<Object, Object> map)
        {
            if (type == typeof(string)) return v ?? string.Empty;
            if (type.IsArray)
            {
                Type e = type.GetElementType();
                Array src = (Array)v ?? Array.CreateInstance(e, 0);
                Array dst = Array.CreateInstance(e, src.Length);
                for (int i = 0; i < src.Length; i++) dst.SetValue(CopyValue(e, src.GetValue(i), map), i);
                return dst;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type e = type.GetGenericArguments()[0];
                IList dst = (IList)Activator.CreateInstance(type);
                if (v != null) foreach (object item in (IList)v) dst.Add(CopyValue(e, item, map));
                return dst;
            }
            // A null field of a serializable class stays null in the clone, and Normalize leaves
            // such fields null too, while Unity never keeps null there and gives each one a fresh
            // instance.
            if (v != null && type.IsClass && !typeof(Object).IsAssignableFrom(type))
            {
                object copy = Activator.CreateInstance(type, true);
                foreach (FieldInfo f in SerializedFields(type)) f.SetValue(copy, CopyValue(f.FieldType, f.GetValue(v), map));
                return copy;
            }
            Object o = v as Object;
            Object mapped;
            if (o != null && map != null && map.TryGetValue(o, out mapped)) return mapped;
            return v;
        }

        // Deserialized objects never hold a null string, array or list.
        internal static void Normalize(GameObject g)
        {
            foreach (GameObject d in Walk(g))
                foreach (Component c in d.components)
                    foreach (FieldInfo f in SerializedFields(c.GetType()))
                        if (f.GetValue(c) == null && (f.FieldType == typeof(string) || f.FieldType.IsArray || f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)))
                            f.SetValue(c, CopyValue(f.FieldType, null, null));
        }
    }
}
