// Stand-in for the Unity engine: the host API and the runtime (frames, messages, coroutines, Invoke, Instantiate, scene loads), Time and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// Each frame is exactly FrameTime long, so deltaTime is always 0.02 × timeScale; Unity
        /// measures the real length of each frame, and inside FixedUpdate gives fixedDeltaTime.
        /// </summary>
        public static float deltaTime => EngineHost.FrameTime * timeScale;
        public static float unscaledDeltaTime => EngineHost.FrameTime;
        public static float time => (float)EngineHost.time;
        public static float unscaledTime => (float)EngineHost.realTime;
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForSecondsRealtime : YieldInstruction { internal readonly float seconds; public WaitForSecondsRealtime(float time) { seconds = time; } }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string name;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal double wake;
        internal bool realtime, done;
        internal int wakeFrame;
        internal Coroutine waitFor;
    }

    public static class EngineHost
    {
        public const float FrameTime = 0.02f;
        public static readonly List<string> Log = new List<string>();
        public static Action<string> Echo;
        public static bool QuitRequested;
        static string prefsPath = "prefs.txt";
        // Setting it reads the prefs kept in that file.
        public static string PrefsPath { get => prefsPath; set { prefsPath = value; PlayerPrefs.Load(); } }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static double time, realTime;
        internal static int frame;
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysNext = new HashSet<KeyCode>();
        static bool building;
        static int quiet;
        static AsyncOperation pendingLoad;

        internal class Pending
        {
            public MonoBehaviour owner;
            public string name;
            public double due;
            public Action action;
            public bool cancelled;
            public Pending(MonoBehaviour owner, string name, double due, Action action) { this.owner = owner; this.name = name; this.due = due; this.action = action; }
        }

        public static IEnumerable<GameObject> SceneObjects { get { foreach (GameObject go in objects.ToArray()) if (go.InScene) yield return go; } }

        public static void Reset(string prefsPath)
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            toDestroy.Clear();
            Physics.contacts.Clear();
            pendingLoad = null;
            building = false;
            quiet = 0;
            time = realTime = 0;
            frame = 0;
            Time.timeScale = 1;
            keysDown.Clear();
            keysNext.Clear();
            Log.Clear();
            QuitRequested = false;
            RenderSettings.fog = false;
            RenderSettings.ambientLight = new Color(0.2f, 0.2f, 0.2f);
            Cursor.visible = true;
            Application.loadedLevel = 0;
            Random.InitState(0);
            PrefsPath = prefsPath;
            PlayerPrefs.DeleteAll();
        }

        public static void RegisterScene(int buildIndex, Action build) { scenes[buildIndex] = build; }

        public static void LoadScene(int buildIndex)
        {
            if (!scenes.TryGetValue(buildIndex, out Action build))
            {
                Debug.LogError("Scene " + buildIndex + " couldn't be loaded: not registered");
                return;
            }
            Write("Scene loaded: " + buildIndex);
            foreach (GameObject go in objects.ToArray())
                if (go.InScene && go.transform.parent == null && !go.keep) DestroyNow(go);
            Physics.contacts.RemoveAll(p => p.a.destroyed || p.b.destroyed);
            Application.loadedLevel = buildIndex;
            building = true;
            try { build(); }
            finally { building = false; }
            foreach (GameObject go in SceneObjects) foreach (Component c in go.components.ToArray()) Refresh(c);
        }
        internal static AsyncOperation RequestLoad(int buildIndex)
        {
            pendingLoad = new AsyncOperation { buildIndex = buildIndex };
            return pendingLoad;
        }

        public static void RunFrames(int frames) { for (int i = 0; i < frames; i++) Frame(); }
        public static void RunSeconds(float realSeconds) { RunFrames((int)Math.Round(realSeconds / FrameTime)); }
        public static void PressKey(KeyCode key) { keysNext.Add(key); }

        public static GameObject NewPrefab(string name) => new GameObject(name) { asset = true };

        internal static void Write(string line)
        {
            Log.Add(line);
            Echo?.Invoke(line);
        }

        static void Frame()
        {
            keysDown = keysNext;
            keysNext = new HashSet<KeyCode>();
            frame++;
            realTime += FrameTime;
            time += Time.deltaTime;
            foreach (MonoBehaviour b in Behaviours()) if (b.live && !b.started) { b.started = true; Send(b, "Start"); }
            if (Time.timeScale > 0)
            {
                // FixedUpdate and the physics step run exactly once per frame, and not at all
                // while timeScale is 0; Unity runs them zero or more times per frame, once for
                // each fixed step of scaled time that has passed.
                foreach (MonoBehaviour b in Behaviours()) if (b.live && b.started) Send(b, "FixedUpdate");
                Physics.Step(Time.deltaTime);
            }
            foreach (MonoBehaviour b in Behaviours()) if (b.live && b.started) Send(b, "Update");
            foreach (Animator a in Components<Animator>()) a.Tick();
            RunCoroutines();
            RunInvokes();
            foreach (MonoBehaviour b in Behaviours()) if (b.live && b.started) Send(b, "LateUpdate");
            foreach (Camera cam in Components<Camera>())
            {
                if (!cam.enabled) continue;
                // Cameras draw nothing here; they only get OnPreRender and OnPostRender back to
                // back.
                SendToObject(cam.gameObject, "OnPreRender", null);
                SendToObject(cam.gameObject, "OnPostRender", null);
            }
            foreach (Object o in toDestroy.ToArray()) if (o) DestroyNow(o);
            toDestroy.Clear();
            if (pendingLoad != null)
            {
                int index = pendingLoad.buildIndex;
                pendingLoad = null;
                LoadScene(index);
            }
        }

        static List<MonoBehaviour> Behaviours() => Components<MonoBehaviour>();
        // Components of active scene objects, in creation order.
        internal static List<T> Components<T>() where T : Component
        {
            List<T> res = new List<T>();
            foreach (GameObject go in objects.ToArray())
                if (go.InScene && go.activeInHierarchy)
                    foreach (Component c in go.components) if (c is T t) res.Add(t);
            return res;
        }

        // ---- messages ----
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethodDefinition) { m = mi; break; }
            return methods[(type, name)] = m;
        }
        // Calls a message by name; what it throws is logged, as the engine does; a returned IEnumerator runs as a coroutine.
        internal static void Send(Behaviour b, string name, object arg = null)
        {
            MethodInfo m = Method(b.GetType(), name);
            if (m == null) return;
            try
            {
                object r = m.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : null);
                if (r is IEnumerator e && b is MonoBehaviour mb) StartCoroutine(mb, e, name);
            }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
            catch (ArgumentException e) { LogException(e); }
        }
        // Contact messages reach the disabled behaviours of an active object too.
        internal static void SendToObject(GameObject go, string name, object arg, bool contact = false)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && (b.live || contact && b.awoken && !b.dying && go.activeInHierarchy)) Send(b, name, arg);
        }
        internal static void LogException(Exception e)
        {
            // Only the first stack frame is kept; Unity's log holds the whole trace.
            string at = e.StackTrace?.Split('\n')[0].Trim() ?? "";
            Write("Exception: " + e.GetType().Name + ": " + e.Message + " " + at);
        }

        // ---- life cycle ----
        // Brings a behaviour's Awake / OnEnable / OnDisable up to date with its object's state.
        internal static void Refresh(Component c)
        {
            if (!(c is Behaviour b) || building || quiet > 0) return;
            GameObject go = b.gameObject;
            bool On() => !b.dying && !b.destroyed && !go.dying && go.InScene && go.activeInHierarchy;
            if (On() && !b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            bool on = On(), want = on && b.enabled && b.awoken;
            if (want && !b.live)
            {
                b.live = true;
                Send(b, "OnEnable");
            }
            else if (!want && b.live)
            {
                b.live = false;
                Send(b, "OnDisable");
            }
            if (!on) foreach (Coroutine co in coroutines) if (co.owner == b) co.done = true;
        }
        internal static void RefreshTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) Refresh(c);
            foreach (Transform t in go.transform.children.ToArray()) RefreshTree(t.gameObject);
        }

        internal static void Destroy(Object o, float delay)
        {
            if (!o) return;
            if (delay > 0) invokes.Add(new Pending(null, null, time + delay, () => Destroy(o, 0)));
            else if (!toDestroy.Contains(o)) toDestroy.Add(o);
        }
        internal static void DestroyNow(Object o)
        {
            if (o is GameObject go)
            {
                List<GameObject> tree = new List<GameObject>();
                Subtree(go, tree);
                foreach (GameObject g in tree) g.dying = true;
                foreach (GameObject g in tree) foreach (Component c in g.components.ToArray()) Refresh(c);
                foreach (GameObject g in tree) foreach (Component c in g.components.ToArray()) if (c is Behaviour b && b.awoken) Send(b, "OnDestroy");
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components) c.destroyed = true;
                    g.destroyed = true;
                }
                go.transform.parentT?.children.Remove(go.transform);
                objects.RemoveAll(g => g.destroyed);
            }
            else if (o is Component c && !(c is Transform))
            {
                c.dying = true;
                Refresh(c);
                if (c is Behaviour b && b.awoken) Send(b, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else if (!(o is Transform)) o.destroyed = true;
        }
        static void Subtree(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform t in go.transform.children) Subtree(t.gameObject, into);
        }

        // ---- coroutines and Invoke ----
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
        {
            if (!mb.gameObject.activeInHierarchy || !mb.gameObject.InScene)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = mb, name = name };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }
        internal static Coroutine StartCoroutine(MonoBehaviour mb, string name, object arg, bool hasArg)
        {
            MethodInfo m = Method(mb.GetType(), name);
            try
            {
                if (m == null) throw new MissingMethodException("no method " + name + " on " + mb.GetType().Name);
                if (m.GetParameters().Length != (hasArg ? 1 : 0)) throw new TargetParameterCountException("the method takes " + m.GetParameters().Length + " arguments");
                return StartCoroutine(mb, (IEnumerator)m.Invoke(mb, hasArg ? new[] { arg } : null), name);
            }
            catch (Exception e)
            {
                Write("Coroutine " + name + " failed: " + e.Message);
                return null;
            }
        }
        static void Step(Coroutine co)
        {
            co.waitFor = null;
            co.wake = 0;
            co.realtime = false;
            co.wakeFrame = frame;
            try
            {
                while (!co.done)
                {
                    IEnumerator top = co.stack.Peek();
                    if (!top.MoveNext())
                    {
                        co.stack.Pop();
                        if (co.stack.Count == 0) co.done = true;
                        continue;
                    }
                    object y = top.Current;
                    if (y is IEnumerator e) { co.stack.Push(e); continue; }
                    // Any other yielded value, null included, resumes at the next frame's
                    // coroutine pass after Update, so a yield meant to resume after FixedUpdate or
                    // at the end of the frame resumes there too, unlike in Unity.
                    if (y is WaitForSeconds w) co.wake = time + w.seconds;
                    else if (y is WaitForSecondsRealtime r) { co.wake = realTime + r.seconds; co.realtime = true; }
                    else if (y is Coroutine c) co.waitFor = c;
                    return;
                }
            }
            catch (Exception e)
            {
                co.done = true;
                LogException(e);
            }
        }
        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || frame <= co.wakeFrame || (co.waitFor != null && !co.waitFor.done)) continue;
                if ((co.realtime ? realTime : time) + 1e-6 < co.wake) continue;
                Step(co);
            }
            coroutines.RemoveAll(c => c.done);
        }
        static void RunInvokes()
        {
            foreach (Pending p in invokes.ToArray())
            {
                if (p.cancelled || time + 1e-6 < p.due) continue;
                p.cancelled = true;
                if (p.action != null) p.action();
                else if (p.owner)
                {
                    MethodInfo m = Method(p.owner.GetType(), p.name);
                    if (m == null) Debug.LogError("Trying to Invoke method: " + p.owner.GetType().Name + "." + p.name + " couldn't be called.");
                    else Send(p.owner, p.name);
                }
            }
            invokes.RemoveAll(p => p.cancelled);
        }

        // ---- serialized fields ----
        static bool IsSerialized(FieldInfo f) => !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute))
            && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && SerializableType(f.FieldType);
        static bool SerializableType(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
            || (t.IsValueType && t.Namespace == "UnityEngine") || IsSerializableClass(t)
            || (t.IsArray && t.GetArrayRank() == 1 && SerializableType(t.GetElementType()))
            || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && SerializableType(t.GetGenericArguments()[0]));
        static bool IsSerializableClass(Type t) => !t.IsAbstract && !t.IsArray && t.IsDefined(typeof(SerializableAttribute), false)
            && !typeof(Object).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System") && !t.IsGenericTypeDefinition;
        static bool EngineType(Type t) => t.Assembly == typeof(Object).Assembly;

        // Gives null arrays, lists, strings and [Serializable] class fields the empty values the serializer would.
        internal static void FillSerialized(object target, int depth)
        {
            if (depth > 7) return;
            for (Type t = target.GetType(); t != null && !EngineType(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!IsSerialized(f) || f.GetValue(target) != null) continue;
                    Type ft = f.FieldType;
                    object v = null;
                    if (ft == typeof(string)) v = "";
                    else if (ft.IsArray) v = Array.CreateInstance(ft.GetElementType(), 0);
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(ft);
                    else if (IsSerializableClass(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
                    {
                        v = Activator.CreateInstance(ft);
                        FillSerialized(v, depth + 1);
                    }
                    if (v != null) f.SetValue(target, v);
                }
        }

        // ---- Instantiate ----
        internal static T Clone<T>(T original, Transform parent, bool stays, Vector3? pos, Quaternion rot) where T : Object
        {
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null) return (T)original.CloneShallow();
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root;
            quiet++;
            try
            {
                root = CopyTree(src, map);
                foreach (KeyValuePair<Object, Object> p in map)
                    if (p.Key is Component c) CopyFields(c, (Component)p.Value, map);
                root.name = src.name + "(Clone)";
                Transform rt = root.transform, st = src.transform;
                if (parent == null || stays)
                {
                    rt.localPosition = st.position;
                    rt.localRotation = st.rotation;
                    rt.localScale = st.lossyScale;
                }
                if (parent != null) rt.SetParent(parent, stays);
                if (pos.HasValue)
                {
                    rt.position = pos.Value;
                    rt.rotation = rot;
                }
            }
            finally { quiet--; }
            RefreshTree(root);
            return (T)map[original];
        }
        static GameObject CopyTree(GameObject s, Dictionary<Object, Object> map)
        {
            GameObject d = new GameObject(s.name) { tag = s.tag, layer = s.layer };
            if (s.transform is RectTransform) d.UseRect();
            if (!s.activeSelf) d.SetActive(false);
            map[s] = d;
            map[s.transform] = d.transform;
            foreach (Component c in s.components)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                d.Attach(n);
                map[c] = n;
            }
            foreach (Transform ch in s.transform.children)
            {
                GameObject dc = CopyTree(ch.gameObject, map);
                dc.transform.parentT = d.transform;
                d.transform.children.Add(dc.transform);
            }
            return d;
        }
        static void CopyFields(Component s, Component d, Dictionary<Object, Object> map)
        {
            for (Type t = s.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (EngineType(t) ? !f.IsDefined(typeof(NonSerializedAttribute)) : IsSerialized(f))
                        f.SetValue(d, CopyValue(f.GetValue(s), map, 0));
            FillSerialized(d, 0);
        }
        // Copies a serialized value: references into the copied tree point at the copies.
        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            Type t = v.GetType();
            if (t.IsValueType || v is string || depth > 8) return v;
            if (v is Array a)
            {
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return n;
            }
            if (v is Delegate del)
            {
                Delegate res = null;
                foreach (Delegate x in del.GetInvocationList())
                    res = Delegate.Combine(res, x.Target is Object xo && map.TryGetValue(xo, out Object xm) ? Delegate.CreateDelegate(x.GetType(), xm, x.Method) : x);
                return res;
            }
            if (v is IList l && t.IsGenericType)
            {
                IList n = (IList)Activator.CreateInstance(t);
                foreach (object x in l) n.Add(CopyValue(x, map, depth + 1));
                return n;
            }
            if (v is IDictionary dict && t.IsGenericType)
            {
                IDictionary n = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry e in dict) n[e.Key] = CopyValue(e.Value, map, depth + 1);
                return n;
            }
            if (!IsSerializableClass(t) && !(v is Events.UnityEvent)) return v;
            object c = RuntimeHelpers.GetUninitializedObject(t);
            for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(c, CopyValue(f.GetValue(v), map, depth + 1));
            return c;
        }
    }
}
