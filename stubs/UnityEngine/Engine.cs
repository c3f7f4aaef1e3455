// Stand-in for the Unity player loop: scenes registered by name in build order, messages by name, frames, input,
// coroutines, animation clocks, deferred destruction and scene loads. A host (player/) drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // ---- host-facing settings and state ----
        public static float FrameTime = 1f / 30f;
        public static RuntimePlatform Platform = RuntimePlatform.Android;
        public static Action<string> Output = Console.WriteLine;
        public static bool QuitRequested;
        public static readonly List<Exception> Errors = new List<Exception>();
        public static readonly List<string> GuiFields = new List<string>();

        public static float ElapsedTime { get; private set; }
        public static int LoadedLevel { get; private set; }
        public static string LoadedLevelName { get; private set; }

        internal static bool PointerDown, PointerWasDown;
        internal static Vector3 PointerPosition, PointerLastPosition;
        internal static HashSet<KeyCode> KeysDown = new HashSet<KeyCode>(), KeysWereDown = new HashSet<KeyCode>();
        static string typedText = "";

        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static List<GameObject> objects = new List<GameObject>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static string pendingLoad;
        static bool loading;
        static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();

        public static void Print(string line) => Output(line);

        public static void RegisterScene(string name, Action build) => scenes.Add((name, build));
        public static string SceneName(int index) => scenes[index].name;

        /// <summary>Objects of the loaded scene (no prefabs, nothing destroyed), in creation order.</summary>
        public static IEnumerable<GameObject> SceneObjects
        {
            get
            {
                foreach (GameObject g in objects.ToArray())
                    if (!g.destroyed && !g.isAsset) yield return g;
            }
        }

        /// <summary>Turns a built object and its children into a prefab: an asset outside the scene.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            go.isAsset = true;
            foreach (Transform t in go.transform) MakePrefab(t.gameObject);
            return go;
        }

        // ---- input, set by the host before each frame ----
        public static void SetPointer(bool down, Vector3 screenPosition)
        {
            PointerDown = down;
            PointerPosition = screenPosition;
        }
        public static void SetKey(KeyCode key, bool down)
        {
            if (down) KeysDown.Add(key); else KeysDown.Remove(key);
        }
        public static void Type(string text) => typedText += text;
        internal static string TakeTypedText() { string t = typedText; typedText = ""; return t; }

        /// <summary>Host-facing: a new session (tests): everything destroyed, statics of the engine cleared.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && g.transform.parentT == null) DestroyNow(g);
            foreach (GameObject g in objects) MarkDestroyed(g);
            objects = new List<GameObject>();
            destroyQueue.Clear();
            coroutines.Clear();
            pendingLoad = null;
            QuitRequested = false;
            Errors.Clear();
            PointerDown = PointerWasDown = false;
            KeysDown.Clear();
            KeysWereDown.Clear();
            typedText = "";
        }

        /// <summary>Host-facing: load a scene at once (the first scene, or a test's scene).</summary>
        public static void LoadScene(string name)
        {
            int index = scenes.FindIndex(s => s.name == name);
            if (index < 0) throw new ArgumentException("No scene named " + name);
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && g.transform.parentT == null) DestroyNow(g);
            foreach (GameObject g in objects) MarkDestroyed(g);
            objects = new List<GameObject>();
            coroutines.Clear();
            LoadedLevel = index;
            LoadedLevelName = name;
            loading = true;
            try { scenes[index].build(); }
            finally { loading = false; }
            foreach (GameObject g in objects.ToArray())
                if (!g.isAsset && g.activeInHierarchy) Wake(g, false);
        }

        internal static void RequestLoad(string name) => pendingLoad = name;

        // ---- the frame ----
        public static void Frame()
        {
            GuiFields.Clear();
            foreach (MonoBehaviour m in Behaviours())
                if (Runs(m) && !m.started)
                {
                    m.started = true;
                    Call(m, "Start");
                }
            // Unity also calls FixedUpdate and LateUpdate every frame, but this loop calls
            // neither, so such methods never run here.
            foreach (MonoBehaviour m in Behaviours())
                if (Runs(m) && m.started) Call(m, "Update");
            ResumeCoroutines();
            foreach (GameObject g in SceneObjects.ToArray())
                if (g.activeInHierarchy)
                    foreach (ClipPlayer p in g.GetComponents<ClipPlayer>())
                        if (p.enabled && !p.destroyed) Guard(() => p.Advance(FrameTime));
            // Unity calls OnGUI several times per frame, once for each GUI event such as layout
            // and repaint. Here it runs once per frame, after the coroutines and the clips.
            foreach (MonoBehaviour m in Behaviours())
                if (Runs(m) && m.started) Call(m, "OnGUI");
            FlushDestroyed();
            ElapsedTime += FrameTime;
            PointerWasDown = PointerDown;
            PointerLastPosition = PointerPosition;
            KeysWereDown = new HashSet<KeyCode>(KeysDown);
            typedText = "";
            if (pendingLoad != null)
            {
                string name = pendingLoad;
                pendingLoad = null;
                LoadScene(name);
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject g in SceneObjects)
                foreach (Component c in g.components)
                    if (c is MonoBehaviour m) list.Add(m);
            return list;
        }

        static bool Runs(MonoBehaviour m) => !m.destroyed && !m.go.destroyed && m.enabled && m.awoken && m.go.activeInHierarchy;

        // ---- registration, activation, messages ----
        internal static void Register(GameObject g) => objects.Add(g);

        internal static void ComponentAdded(Component c)
        {
            if (!loading && !c.go.isAsset && c.go.activeInHierarchy) WakeComponent(c);
        }

        internal static void ActivationChanged(GameObject g, bool wasActive)
        {
            if (loading || g.isAsset || g.destroyed) return;
            bool now = g.activeInHierarchy;
            if (now && !wasActive) Wake(g, true);
            else if (!now && wasActive) Sleep(g);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (loading || b.go == null || b.go.isAsset || !b.awoken || !b.go.activeInHierarchy) return;
            if (b.enabled) { b.OnEnableInternal(); Call(b, "OnEnable"); }
            else { b.OnDisableInternal(); Call(b, "OnDisable"); }
        }

        static void Wake(GameObject g, bool recurse)
        {
            if (!g.activeInHierarchy) return;
            foreach (Component c in g.components.ToArray()) WakeComponent(c);
            if (recurse)
                foreach (Transform t in g.transform) Wake(t.go, true);
        }

        static void WakeComponent(Component c)
        {
            if (c.destroyed) return;
            if (!c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            if (c is Behaviour b && b.enabled && b.go.activeInHierarchy)
            {
                b.OnEnableInternal();
                Call(b, "OnEnable");
            }
        }

        static void Sleep(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
                if (c is Behaviour b && b.awoken && b.enabled) { b.OnDisableInternal(); Call(b, "OnDisable"); }
            foreach (Transform t in g.transform)
                if (t.go.activeSelf) Sleep(t.go);
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>The method of that name on the most derived class that declares one, any access level.</summary>
        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            MethodInfo m = null;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            methods[(type, name)] = m;
            return m;
        }

        static void Call(Component c, string name, object arg = null, bool hasArg = false)
        {
            MethodInfo m = Find(c.GetType(), name);
            if (m == null) return;
            object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
            Guard(() => m.Invoke(c, args));
        }

        static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e;
                Errors.Add(inner);
                Print("Exception: " + inner);
            }
        }

        internal static void SendMessage(GameObject g, string name, object arg, bool hasArg)
        {
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour && !c.destroyed) Call(c, name, arg, hasArg);
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var entry = (owner, routine);
            bool more = false;
            Guard(() => more = routine.MoveNext());
            if (more) coroutines.Add(entry);
            return new Coroutine();
        }

        static void ResumeCoroutines()
        {
            // Unity honours the instruction a routine yields, such as WaitForSeconds. Here the
            // yielded value is ignored except for a WWW, so every routine resumes on the next
            // frame. Deactivating the owner's object also leaves its coroutines running, unlike
            // Unity, because Sleep never touches this list.
            foreach (var entry in coroutines.ToArray())
            {
                if (entry.owner == null) { coroutines.Remove(entry); continue; }
                // Frames have no wall clock: a request is answered by the frame after it is made.
                if (entry.routine.Current is WWW w) w.Wait();
                bool more = false;
                Guard(() => more = entry.routine.MoveNext());
                if (!more) coroutines.Remove(entry);
            }
        }

        // ---- instantiation ----
        internal static GameObject Clone(GameObject source, Vector3? position, Quaternion? rotation)
        {
            var map = new Dictionary<Object, Object>();
            var made = new List<GameObject>();
            GameObject root = CopyHierarchy(source, null, map, made);
            foreach (GameObject g in made)
                foreach (Component c in g.components)
                    if (!(c is Transform)) Remap(c, map);
            if (position.HasValue) root.transform.position = position.Value;
            if (rotation.HasValue) root.transform.rotation = rotation.Value;
            foreach (GameObject g in made) objects.Add(g);
            if (!loading && root.activeInHierarchy) Wake(root, true);
            return root;
        }

        static GameObject CopyHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map, List<GameObject> made)
        {
            var g = new GameObject(source.name, false) { tag = source.tag, layer = source.layer };
            g.activeSelfFlag = source.activeSelfFlag;
            made.Add(g);
            map[source] = g;
            map[source.transform] = g.transform;
            g.transform.SetParentRaw(parent);
            g.transform.localPosition = source.transform.localPosition;
            g.transform.localRotation = source.transform.localRotation;
            g.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = (Component)c.ShallowCopy();
                copy.go = g;
                copy.awoken = copy.started = false;
                copy.OnCloned();
                g.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children.ToArray())
                CopyHierarchy(child.go, g.transform, map, made);
            return g;
        }

        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        /// <summary>References inside the copied hierarchy are pointed at the copies, as Unity's Instantiate does.</summary>
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            // Unity's Instantiate remaps references in serialized fields, including List fields.
            // This code walks every instance field declared below Component, private and
            // non-serialized ones too, but it remaps only arrays. A List of Objects therefore
            // keeps pointing at the originals.
            Type type = c.GetType();
            if (!fieldCache.TryGetValue(type, out FieldInfo[] fields))
            {
                var list = new List<FieldInfo>();
                for (Type t = type; t != typeof(Component) && t != null; t = t.BaseType)
                    list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
                fieldCache[type] = fields = list.ToArray();
            }
            foreach (FieldInfo f in fields)
            {
                object v = f.GetValue(c);
                if (v is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
                else if (v is Array a && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
                {
                    var copy = (Array)a.Clone();
                    for (int i = 0; i < copy.Length; i++)
                        if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object me)) copy.SetValue(me, i);
                    f.SetValue(c, copy);
                }
            }
        }

        // ---- destruction ----
        internal static void QueueDestroy(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is GameObject g && g.isAsset || o is Component c && c.go.isAsset)
            {
                Print("Destroying assets is not permitted: " + o.name);
                return;
            }
            destroyQueue.Add(o);
        }

        static void FlushDestroyed()
        {
            while (destroyQueue.Count > 0)
            {
                Object[] batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in batch)
                {
                    if (o.destroyed) continue;
                    if (o is GameObject g) DestroyNow(g);
                    else if (o is Component c)
                    {
                        if (c.awoken) Call(c, "OnDestroy");
                        c.destroyed = true;
                        c.go.components.Remove(c);
                    }
                }
                objects.RemoveAll(g => g.destroyed);
            }
        }

        static void DestroyNow(GameObject g)
        {
            foreach (Transform t in g.transform) DestroyNow(t.go);
            foreach (Component c in g.components.ToArray())
                if (c.awoken && !c.destroyed) Call(c, "OnDestroy");
            g.transform.SetParentRaw(null);
            MarkDestroyed(g);
        }

        static void MarkDestroyed(GameObject g)
        {
            g.destroyed = true;
            foreach (Component c in g.components) c.destroyed = true;
        }
    }
}
