// The host's side of the engine stand-in: frame loop, life-cycle calls, scene registry, end-of-frame destroys, and the
// static Time, Application, Debug and Gizmos that read it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static string DataPath { get; set; } = AppContext.BaseDirectory.TrimEnd('/', '\\');
        public static string PersistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "game-persistent");
        // Virtual seconds per frame (before Time.timeScale).
        public static float FrameTime { get; set; } = 1f / 30f;
        public static bool QuitRequested { get; private set; }
        // The name of the last scene loaded.
        public static string CurrentScene { get; private set; }

        internal static double time, unscaledTime, fixedTime;
        internal static int frameCount;
        internal static float deltaTime, timeScale = 1f;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<KeyValuePair<Object, double>> pendingDestroys = new List<KeyValuePair<Object, double>>();
        static string pendingLevel;
        static AsyncOperation pendingLevelOp;
        static int suspended, network;

        // ---- scenes ----
        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        // Drops the roots not kept by DontDestroyOnLoad, then builds the scene; new objects get their blank
        // references before any Awake.
        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it is not registered.");
                return;
            }
            foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.isAsset && !g.keepOnLoad).ToArray())
                DestroyNow(go);
            CurrentScene = name;
            var before = new HashSet<GameObject>(objects);
            using (Suspend())
            {
                build();
                foreach (GameObject go in objects.Where(g => !before.Contains(g)).ToArray())
                    foreach (Component c in go.components.ToArray()) Serialization.FillBlanks(c, 0);
            }
            Refresh(objects.Where(g => !before.Contains(g)).Select(g => g.transform.root.gameObject).Distinct().ToArray());
        }

        // ---- frames ----
        public static void Step()
        {
            if (network > 0) Thread.Sleep((int)(FrameTime * 1000f));
            deltaTime = FrameTime * timeScale;
            time += deltaTime;
            unscaledTime += FrameTime;

            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.started || !Runs(mb)) continue;
                mb.started = true;
                if (Messages.Send(mb, "Start") is System.Collections.IEnumerator routine) mb.StartCoroutine(routine);
            }
            // Fixed steps of FrameTime each, as many as the scaled time allows (one a frame at timeScale 1).
            for (fixedTime += deltaTime; fixedTime >= FrameTime - 1e-6; fixedTime -= FrameTime)
            {
                Call("FixedUpdate");
                Coroutine.Resume(Coroutine.Phase.Fixed);
            }
            Triggers();
            Call("Update");
            MonoBehaviour.RunInvokes();
            Coroutine.Resume(Coroutine.Phase.Frame);
            Call("LateUpdate");
            Coroutine.Resume(Coroutine.Phase.EndOfFrame);
            Input.EndFrame();

            foreach (var pair in pendingDestroys.ToArray())
            {
                if (pair.Value > time + 1e-6) continue;
                pendingDestroys.Remove(pair);
                DestroyNow(pair.Key);
            }
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                AsyncOperation op = pendingLevelOp;
                if (op == null || op.allowSceneActivation)
                {
                    pendingLevel = null;
                    pendingLevelOp = null;
                    LoadScene(level);
                    if (op != null) { op.progress = 1f; op.isDone = true; }
                }
                else op.progress = 0.9f;
            }
            frameCount++;
        }

        // Trigger contacts, once a frame after the fixed steps: where the world bounds of two active, enabled colliders
        // meet and either is a trigger, both objects' behaviours get OnTriggerEnter(other) on the first frame of the
        // contact and OnTriggerStay(other) on each frame of it. No other physics runs.
        static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        /// <summary>
        /// No OnTriggerExit is sent when a contact ends, and no Rigidbody is needed here. Unity
        /// sends OnTriggerExit, and it raises trigger events only when one of the two objects has a
        /// Rigidbody.
        /// </summary>
        static void Triggers()
        {
            Collider[] all = LiveObjects().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (!(a.isTrigger || b.isTrigger) || a.owner == b.owner || !a.bounds.Intersects(b.bounds)) continue;
                    now.Add((a, b));
                    bool enter = !contacts.Contains((a, b));
                    foreach (var (self, other) in new[] { (a, b), (b, a) })
                        foreach (MonoBehaviour mb in self.owner.components.OfType<MonoBehaviour>().ToArray())
                        {
                            if (!Runs(mb) || !other.owner.live || !self.owner.live) continue;
                            if (enter) Messages.Send(mb, "OnTriggerEnter", other);
                            if (Runs(mb) && other.owner.live) Messages.Send(mb, "OnTriggerStay", other);
                        }
                }
            contacts.Clear();
            contacts.UnionWith(now);
        }

        public static void RunFrames(int count) { for (int i = 0; i < count; i++) Step(); }

        public static bool RunUntil(Func<bool> condition, int maxFrames)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition()) return true;
                Step();
            }
            return condition();
        }

        // First live component whose class has this name, so the start program can call a method on it.
        public static Component FindComponent(string typeName)
        {
            return LiveObjects().SelectMany(g => g.components).FirstOrDefault(c => !c.destroyed && c.GetType().Name == typeName);
        }

        // Destroys every object (calling OnDisable/OnDestroy), forgets loaded assets and resets time; the scene
        // registry stays.
        public static void Reset()
        {
            // Objects made by an OnDisable/OnDestroy during the teardown (a singleton asked for again) go too.
            for (int pass = 0; pass < 3 && objects.Any(g => g.transform.parent == null); pass++)
                foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToArray()) DestroyNow(go);
            objects.Clear();
            behaviours.Clear();
            Coroutine.running.Clear();
            MonoBehaviour.invocations.Clear();
            pendingDestroys.Clear();
            contacts.Clear();
            pendingLevel = null;
            pendingLevelOp = null;
            Resources.ClearCache();
            time = unscaledTime = fixedTime = 0;
            frameCount = 0;
            deltaTime = 0f;
            timeScale = 1f;
            network = 0;
            QuitRequested = false;
            CurrentScene = null;
        }

        // WWW calls these around each request: while one is in flight, frames pass in real time.
        public static void BeginNetwork() { Interlocked.Increment(ref network); }
        public static void EndNetwork() { Interlocked.Decrement(ref network); }

        // ---- internals for the other engine types ----
        internal static void Register(GameObject go) { objects.Add(go); }
        internal static void Register(MonoBehaviour mb) { behaviours.Add(mb); }

        internal static IEnumerable<GameObject> LiveObjects() { return objects.Where(g => g.live).ToArray(); }

        internal sealed class Suspension : IDisposable { public void Dispose() { suspended--; } }

        // While suspended, adding components or activating objects makes no life-cycle calls.
        internal static IDisposable Suspend() { suspended++; return new Suspension(); }

        static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.awoken && mb.enabled && mb.owner != null && mb.owner.live; }

        static void Call(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.started && Runs(mb) && Messages.Has(mb, message)) Messages.Send(mb, message);
        }

        // Brings the life-cycle state of go and its descendants in line with their active state:
        // Awake and OnEnable for the ones now live, OnDisable (and their coroutines stopped) for the others.
        internal static void Refresh(params GameObject[] roots)
        {
            if (suspended > 0) return;
            List<GameObject> tree = roots.Where(r => !r.destroyed).SelectMany(r => GameObject.Walk(r, true)).ToList();
            foreach (GameObject g in tree) g.live = !g.destroyed && !g.isAsset && g.activeInHierarchy;
            foreach (GameObject g in tree)
            {
                foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (g.live) Wake(mb);
                    else if (mb.enabledState) { mb.enabledState = false; Messages.Send(mb, "OnDisable"); }
                }
                if (!g.live) Coroutine.StopWhere(c => c.owner.owner == g);
            }
        }

        static void Wake(MonoBehaviour mb)
        {
            if (mb.destroyed || !mb.owner.live) return;
            if (!mb.awoken) { mb.awoken = true; Messages.Send(mb, "Awake"); }
            if (mb.enabled && !mb.enabledState && !mb.destroyed && mb.owner.live) { mb.enabledState = true; Messages.Send(mb, "OnEnable"); }
        }

        internal static void ComponentAdded(Component c)
        {
            if (suspended == 0 && c is MonoBehaviour mb && c.owner.live) Wake(mb);
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (suspended > 0 || mb.owner == null || !mb.owner.live) return;
            if (mb.enabled) Wake(mb);
            else if (mb.enabledState) { mb.enabledState = false; Messages.Send(mb, "OnDisable"); }
        }

        internal static void ScheduleDestroy(Object obj, float delay) { pendingDestroys.Add(new KeyValuePair<Object, double>(obj, time + delay)); }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                List<GameObject> tree = GameObject.Walk(go, true).ToList();
                List<MonoBehaviour> mbs = tree.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
                foreach (MonoBehaviour mb in mbs)
                    if (mb.enabledState) { mb.enabledState = false; Messages.Send(mb, "OnDisable"); }
                foreach (MonoBehaviour mb in mbs)
                    if (mb.awoken && !mb.destroyed) Messages.Send(mb, "OnDestroy");
                foreach (GameObject g in tree)
                {
                    g.destroyed = true;
                    g.live = false;
                    foreach (Component c in g.components) Forget(c);
                    objects.Remove(g);
                }
                go.transform.AttachTo(null);
            }
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (obj is Component comp)
            {
                if (comp is MonoBehaviour mb)
                {
                    if (mb.enabledState) { mb.enabledState = false; Messages.Send(mb, "OnDisable"); }
                    if (mb.awoken) Messages.Send(mb, "OnDestroy");
                }
                comp.owner.components.Remove(comp);
                Forget(comp);
            }
            else obj.destroyed = true;
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            if (!(c is MonoBehaviour mb)) return;
            behaviours.Remove(mb);
            Coroutine.StopWhere(r => r.owner == mb);
            MonoBehaviour.invocations.RemoveAll(i => i.owner == mb);
        }

        internal static void RequestLevel(string name, AsyncOperation op)
        {
            pendingLevel = name;
            pendingLevelOp = op;
        }

        internal static void Quit()
        {
            if (QuitRequested) return;
            QuitRequested = true;
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (Runs(mb)) Messages.Send(mb, "OnApplicationQuit");
        }
    }

    public static class Time
    {
        public static float deltaTime { get { return EngineHost.deltaTime; } }
        /// <summary>
        /// unscaledDeltaTime is always FrameTime, and realtimeSinceStartup is the sum of those
        /// steps, even while frames sleep in real time. Unity measures both from the real clock.
        /// </summary>
        public static float unscaledDeltaTime { get { return EngineHost.FrameTime; } }
        public static float time { get { return (float)EngineHost.time; } }
        public static float realtimeSinceStartup { get { return (float)EngineHost.unscaledTime; } }
        public static float fixedDeltaTime { get { return EngineHost.FrameTime; } }
        public static int frameCount { get { return EngineHost.frameCount; } }
        public static float timeScale { get { return EngineHost.timeScale; } set { EngineHost.timeScale = value; } }
    }

    public static class Application
    {
        public static string dataPath { get { return EngineHost.DataPath; } }
        public static string persistentDataPath { get { return Directory.CreateDirectory(EngineHost.PersistentDataPath).FullName; } }
        public static string temporaryCachePath { get { return Directory.CreateDirectory(Path.Combine(EngineHost.PersistentDataPath, "Cache")).FullName; } }
        /// <summary>
        /// isEditor, platform and internetReachability are fixed values here (false, Android, local
        /// network). Unity reports the device the game actually runs on.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static string loadedLevelName { get { return EngineHost.CurrentScene; } }

        // Both load at the end of the frame; the async one is done once the scene is built.
        public static void LoadLevel(string name) { EngineHost.RequestLevel(name, null); }

        /// <summary>
        /// The scene is built in one go at the end of a frame, so progress jumps to 1, or waits at
        /// 0.9 while activation is held. Unity loads the scene in the background over several
        /// frames.
        /// </summary>
        public static AsyncOperation LoadLevelAsync(string name)
        {
            var op = new AsyncOperation();
            EngineHost.RequestLevel(name, op);
            return op;
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            // Quit sends OnApplicationQuit once and sets QuitRequested, but Step keeps running
            // frames afterwards. Unity's player exits instead.
            EngineHost.Quit();
        }

        /// <summary>
        /// OpenURL only logs the address here, while Unity opens it on the device.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
    }

    public static class Debug
    {
        /// <summary>
        /// Messages go to the console with a Warning:, Error: or Exception: prefix, and any context
        /// object is dropped. Unity's log links each message to its context object in the editor.
        /// </summary>
        public static void Log(object message) { Console.WriteLine(message); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
        public static void LogException(Exception exception, Object context) { LogException(exception); }
    }

    // Editor drawing: nothing is drawn.
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }

    // AddComponent adds the required components first.
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent) { m_Type1 = requiredComponent2; }
    }
}
