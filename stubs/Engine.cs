// Stand-in for the Unity engine's player loop: the object registry, the component lifecycle,
// coroutines and Invoke, destruction and scene loading. The host registers a builder for each
// scene name and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal sealed class Invocation
        {
            public readonly MonoBehaviour owner;
            public readonly string method;
            public float at;
            public readonly float rate;

            public Invocation(MonoBehaviour owner, string method, float at, float rate)
            {
                this.owner = owner; this.method = method; this.at = at; this.rate = rate;
            }
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        static bool inFrame;
        static string pendingScene;
        static AsyncOperation pendingOperation;
        internal static string activeScene = "";

        /// <summary>Where engine log lines go: Debug messages and exceptions thrown by the game's code.</summary>
        public static Action<string> Log = Console.WriteLine;

        public static void RegisterScene(string name, Action build) { builders[name] = build; }

        /// <summary>Builds the first scene at once, as Unity does on start.</summary>
        public static void LoadFirstScene(string name)
        {
            if (!builders.ContainsKey(name)) { Debug.LogError($"Scene '{name}' couldn't be loaded: no builder."); return; }
            build(name);
        }

        public static IEnumerable<GameObject> Objects() { return objects.Where(o => !o.destroyed); }

        static float frameStep { get { return Application.targetFrameRate > 0 ? 1f / Application.targetFrameRate : 1f / 30f; } }

        /// <summary>Runs frames for that many seconds of unscaled time.</summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / frameStep - 1e-4));
            for (int i = 0; i < frames; i++) Step();
        }

        public static void Step()
        {
            inFrame = true;
            Input.NewFrame();
            // deltaTime is a fixed step taken from targetFrameRate, or 1/30 s when that is unset,
            // multiplied by timeScale. Unity measures the real time between frames instead.
            Time.deltaTime = frameStep * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            // Physics advances once per frame by that frame's deltaTime, while Unity steps physics
            // on its own fixed timestep.
            Physics.Simulate(Time.deltaTime);

            var live = components.OfType<Behaviour>().ToList();
            foreach (var b in live)
                if (!b.started && b.awoken && b.isActiveAndEnabled && !b.destroyed) { b.started = true; call(b, "Start"); }
            callAll(live, "Update");
            runCoroutines(false);
            runInvokes();
            callAll(live, "LateUpdate");
            callAll(live, "OnGUI");
            runCoroutines(true);
            inFrame = false;
            flushDestroy();
            EventSystems.EventSystem.PointerOver = null;
            if (pendingScene != null) loadPending();
        }

        /// <summary>Destroys everything and clears time, input, prefs, the ad result and the scene builders.</summary>
        public static void Reset()
        {
            foreach (var o in objects) o.destroyed = true;
            foreach (var c in components) c.destroyed = true;
            objects.Clear(); components.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroy.Clear(); builders.Clear();
            pendingScene = null; activeScene = ""; building = false; inFrame = false;
            Time.time = 0; Time.timeScale = 1; Time.frameCount = 0;
            Application.targetFrameRate = -1;
            Input.Reset();
            Joystick.Hold(0, 0);
            PlayerPrefs.DeleteAll();
            Physics.Reset();
            Advertisements.Advertisement.Reset();
            EventSystems.EventSystem.current = null;
        }

        internal static AsyncOperation RequestScene(string name)
        {
            pendingScene = name;
            pendingOperation = new AsyncOperation();
            return pendingOperation;
        }

        static void loadPending()
        {
            string name = pendingScene;
            var op = pendingOperation;
            pendingScene = null;
            if (!builders.ContainsKey(name))
            {
                Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (var o in objects.ToList())
                if (o.transform.parent == null && !o.keptOnLoad && !o.destroyed) pendingDestroy.Add(o);
            flushDestroy();
            build(name);
            op.isDone = true;
        }

        static void build(string name)
        {
            activeScene = name;
            int first = components.Count;
            building = true;
            try { builders[name](); }
            finally { building = false; }
            foreach (var c in components.Skip(first).ToList())
                if (!c.awoken && !c.destroyed && c.gameObject.activeInHierarchy) awake(c);
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in rc.Types)
                    if (go.GetComponent(t) == null) AddComponent(go, t);
            bool rect = type == typeof(RectTransform) || typeof(UI.Graphic).IsAssignableFrom(type)
                || typeof(UI.Selectable).IsAssignableFrom(type) || type == typeof(Canvas);
            if (rect && !(go.transform is RectTransform)) makeRect(go);
            if (typeof(Transform).IsAssignableFrom(type)) return go.transform;
            var c = (Component)Activator.CreateInstance(type, true);
            go.attach(c);
            Cloner.FillEmpty(c);
            if (!building && go.activeInHierarchy) awake(c);
            return c;
        }

        static void makeRect(GameObject go)
        {
            var old = go.transform;
            var rt = new RectTransform { localPosition = old.localPosition, localRotation = old.localRotation, localScale = old.localScale };
            rt.gameObject = go;
            rt.parentTransform = old.parentTransform;
            if (old.parentTransform != null) old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = rt;
            foreach (var child in old.children) { child.parentTransform = rt; rt.children.Add(child); }
            go.components[0] = rt;
            components[components.IndexOf(old)] = rt;
        }

        internal static void AwakeClones(IEnumerable<Component> list)
        {
            if (building) return;
            foreach (var c in list.ToList())
                if (!c.awoken && !c.destroyed && c.gameObject.activeInHierarchy) awake(c);
        }

        static void awake(Component c)
        {
            c.awoken = true;
            // Only Awake is sent. Unity also sends OnEnable to an enabled behaviour right after
            // Awake, and this stub never does.
            if (c is Behaviour) call(c, "Awake");
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (now == wasActive) return;
            var subtree = new List<GameObject>();
            collect(go, subtree);
            if (now)
            {
                if (building) return;
                foreach (var o in subtree)
                    if (o.activeInHierarchy)
                        foreach (var c in o.components.ToList())
                            if (!c.awoken && !c.destroyed) awake(c);
            }
            else
            {
                // Deactivation here only stops coroutines. Unity also sends OnDisable to the
                // behaviours in the subtree.
                coroutines.RemoveAll(r => subtree.Contains(r.owner.gameObject));
            }
        }

        static void collect(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (var child in go.transform.children) collect(child.gameObject, list);
        }

        internal static IEnumerable<Object> FindObjects(Type type)
        {
            return components.Where(c => !c.destroyed && type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy);
        }

        internal static void Destroy(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            pendingDestroy.Add(obj);
            if (!inFrame) flushDestroy();
        }

        static void flushDestroy()
        {
            while (pendingDestroy.Count > 0)
            {
                var obj = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                if (obj.destroyed) continue;
                if (obj is GameObject go) destroyObject(go);
                else if (obj is Component c) destroyComponent(c);
            }
        }

        static void destroyObject(GameObject go)
        {
            foreach (var child in go.transform.children.ToList()) destroyObject(child.gameObject);
            foreach (var c in go.components.ToList()) destroyComponent(c);
            go.destroyed = true;
            if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
            objects.Remove(go);
        }

        static void destroyComponent(Component c)
        {
            if (c.destroyed) return;
            // OnDestroy is sent without a preceding OnDisable, unlike Unity, which disables an
            // active behaviour before destroying it.
            if (c.awoken && c is Behaviour) call(c, "OnDestroy");
            c.destroyed = true;
            components.Remove(c);
            coroutines.RemoveAll(r => r.owner == c);
            invokes.RemoveAll(i => i.owner == c);
        }

        static void callAll(List<Behaviour> list, string message)
        {
            foreach (var b in list)
                if (b.started && !b.destroyed && b.isActiveAndEnabled) call(b, message);
        }

        internal static MethodInfo FindMethod(Type type, string name, params Type[] args)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            for (var t = type; t != null && t != typeof(Behaviour) && found == null; t = t.BaseType)
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args, null);
            return methods[(type, name)] = found;
        }

        /// <summary>Calls a message by name, as Unity does, and logs what the game's code throws.</summary>
        internal static void call(Component c, string message, object arg = null)
        {
            var m = arg == null ? FindMethod(c.GetType(), message) : FindMethod(c.GetType(), message, arg.GetType() == typeof(Collision) ? typeof(Collision) : typeof(Collider));
            if (m == null) return;
            try
            {
                var result = m.Invoke(c, arg == null ? null : new[] { arg });
                if (result is IEnumerator routine && c is MonoBehaviour mb) StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e) { logException(e.InnerException); }
        }

        internal static void logException(Exception e) { Log("[Exception] " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{owner.name}' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            advance(co, false);
            return co;
        }

        static void advance(Coroutine co, bool atEnd)
        {
            co.steppedFrame = Time.frameCount;
            co.steppedAtEnd = atEnd;
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { logException(e); more = false; }
            if (!more) { co.done = true; coroutines.Remove(co); return; }
            co.waitFor = co.routine.Current;
            if (co.waitFor is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
            else if (co.waitFor is IEnumerator nested) co.waitFor = StartCoroutine(co.owner, nested);
        }

        static void runCoroutines(bool endOfFrame)
        {
            foreach (var co in coroutines.ToList())
            {
                if (!coroutines.Contains(co) || co.owner.destroyed) continue;
                bool eof = co.waitFor is WaitForEndOfFrame;
                if (eof != endOfFrame || (co.steppedFrame == Time.frameCount && (!eof || co.steppedAtEnd))) continue;
                bool ready = co.waitFor switch
                {
                    WaitForSeconds _ => Time.time >= co.resumeAt - 1e-5f,
                    WaitUntil u => u.predicate(),
                    Coroutine other => other.done,
                    _ => true
                };
                if (!ready) continue;
                advance(co, endOfFrame);
            }
        }

        static void runInvokes()
        {
            foreach (var inv in invokes.ToList())
            {
                if (!invokes.Contains(inv) || Time.time < inv.at - 1e-5f) continue;
                if (inv.rate > 0) inv.at += inv.rate; else invokes.Remove(inv);
                var m = FindMethod(inv.owner.GetType(), inv.method);
                if (m == null) { Debug.LogError($"Trying to Invoke method: {inv.owner.GetType().Name}.{inv.method} couldn't be called."); continue; }
                try { m.Invoke(inv.owner, null); }
                catch (TargetInvocationException e) { logException(e.InnerException); }
            }
        }
    }

    public class YieldInstruction { }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object waitFor;
        internal float resumeAt;
        internal int steppedFrame;
        internal bool steppedAtEnd;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitUntil
    {
        internal readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        static string dataPath;

        /// <summary>A per-user folder, made on first use; the host and tests may point it elsewhere.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                    dataPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Game");
                System.IO.Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            set { dataPath = value; }
        }

        public static int targetFrameRate { get; set; } = -1;

        /// <summary>
        /// Always reports a local network connection, whereas Unity reports the device's actual
        /// reachability.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
        public static int antiAliasing { get; set; }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Only int values are kept, in memory, and Reset clears them. Unity's PlayerPrefs also
        /// stores floats and strings and keeps them on disk between runs.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) { return ints.TryGetValue(key, out var v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Log("[Log] " + message); }
        public static void LogWarning(object message) { Engine.Log("[Warning] " + message); }
        public static void LogError(object message) { Engine.Log("[Error] " + message); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>The scene is replaced at the end of the frame; the operation is then done.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Engine.RequestScene(sceneName); }

        public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene }; }
    }
}
