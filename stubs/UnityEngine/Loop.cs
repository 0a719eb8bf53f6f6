// Stand-in for the Unity player's frame loop: Awake/OnEnable/Start/FixedUpdate/Update/LateUpdate/OnDisable/OnDestroy,
// Invoke, coroutines, Time, Destroy, scene loading (SceneManager) and the host side (StandInHost) that the player and
// editor would be for the game.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float resumeAt;
        internal int steppedFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }
        internal void Stop() { stack.Clear(); owner.coroutines.Remove(this); }
    }

    public static class Time
    {
        internal static float frameDelta;
        internal static bool inFixed;
        public static float time { get; internal set; }
        public static float deltaTime { get { return inFixed ? fixedDeltaTime : frameDelta; } }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
    }

    internal static class Loop
    {
        internal sealed class Invocation
        {
            internal readonly string method;
            internal float at;
            internal readonly float repeat;
            internal Invocation(string method, float at, float repeat) { this.method = method; this.at = at; this.repeat = repeat; }
        }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static bool inFrame, loading;
        internal static string activeScene = "", pendingScene;
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static float fixedClock;

        internal static IEnumerable<Component> SceneComponents(bool includeInactive)
        {
            List<Component> found = new List<Component>();
            foreach (GameObject root in roots.ToArray()) Collect(root.transform, includeInactive, found);
            return found;
        }

        static void Collect(Transform t, bool includeInactive, List<Component> found)
        {
            GameObject go = t.gameObject;
            if (go.destroyed || (!includeInactive && !go.isActive)) return;
            found.AddRange(go.components.Where(c => !c.destroyed));
            foreach (Transform child in t.children.ToArray()) Collect(child, includeInactive, found);
        }

        static List<MonoBehaviour> Scripts() { return SceneComponents(false).OfType<MonoBehaviour>().ToList(); }

        static bool Runs(Component c) { return !c.destroyed && c.owner.live && (!(c is Behaviour b) || b.enabled); }

        static MethodInfo Message(Type type, string name)
        {
            if (messages.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethod);
            return messages[(type, name)] = m;
        }

        internal static void Call(MonoBehaviour mb, string name, object arg = null)
        {
            MethodInfo m = Message(mb.GetType(), name);
            if (m == null) return;
            try
            {
                object result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (result is IEnumerator routine && mb.gameObject.activeInHierarchy) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        internal static void Report(Exception e)
        {
            StandInHost.Exceptions.Add(e);
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        // Awake (and OnEnable) of components whose object became live.
        internal static void Awaken(IEnumerable<Component> components)
        {
            if (loading) return;
            foreach (Component c in components.ToList())
            {
                if (c.destroyed || !c.owner.live) continue;
                if (!c.awoken)
                {
                    c.awoken = true;
                    c.EngineAwake();
                    if (c is MonoBehaviour awake) Call(awake, "Awake");
                }
                if (c is MonoBehaviour mb && mb.enabled && !mb.destroyed && mb.owner.live) Call(mb, "OnEnable");
            }
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            List<Component> affected = new List<Component>();
            Collect(go.transform, false, affected);
            if (active) { Awaken(affected); return; }
            if (!go.isActive) affected.InsertRange(0, go.components.Where(c => !c.destroyed));
            foreach (MonoBehaviour mb in affected.OfType<MonoBehaviour>())
            {
                mb.StopAllCoroutines();
                if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
            }
        }

        internal static void Step(Coroutine c)
        {
            c.steppedFrame = Time.frameCount;
            while (c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); more = false; c.stack.Clear(); }
                if (!more) { if (c.stack.Count > 0) c.stack.Pop(); continue; }
                if (top.Current is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.wait = top.Current;
                if (c.wait is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
                return;
            }
            c.owner.coroutines.Remove(c);
        }

        static void Resume(Func<Coroutine, bool> ready)
        {
            foreach (MonoBehaviour mb in SceneComponents(true).OfType<MonoBehaviour>())
                foreach (Coroutine c in mb.coroutines.ToList())
                    if (mb.coroutines.Contains(c) && ready(c)) Step(c);
        }

        internal static void Destroy(Object o, float t)
        {
            // With no delay and outside a frame, the object is destroyed at once here, while Unity
            // always waits until the end of the current frame. Inside a frame, or with a delay,
            // destruction waits as it does in Unity.
            if (t <= 0f && !inFrame) DestroyNow(o);
            else destroys.Add(new KeyValuePair<Object, float>(o, Time.time + t));
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            // Destroying a Transform silently does nothing here, while Unity logs an error and
            // keeps the Transform.
            if (o is Transform) return;
            if (o is GameObject go)
            {
                List<Component> all = new List<Component>();
                Collect(go.transform, true, all);
                foreach (MonoBehaviour mb in all.OfType<MonoBehaviour>())
                {
                    mb.StopAllCoroutines();
                    if (mb.awoken && mb.enabled && mb.owner.live) Call(mb, "OnDisable");
                }
                foreach (MonoBehaviour mb in all.OfType<MonoBehaviour>()) if (mb.awoken) Call(mb, "OnDestroy");
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                roots.Remove(go);
                foreach (Component c in all) { c.destroyed = true; c.owner.destroyed = true; }
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    mb.StopAllCoroutines();
                    if (mb.awoken && mb.enabled && mb.owner.live) Call(mb, "OnDisable");
                    if (mb.awoken) Call(mb, "OnDestroy");
                    mb.invokes.Clear();
                }
                c.destroyed = true;
                c.owner.components.Remove(c);
            }
            o.destroyed = true;
        }

        internal static void Frame(float dt)
        {
            inFrame = true;
            Time.frameCount++;
            Time.unscaledDeltaTime = dt;
            Time.frameDelta = dt * Time.timeScale;
            Time.time += Time.frameDelta;
            Input.NewFrame();
            StartPending();
            // Every fixed step owed since the last frame runs here with no cap, while Unity limits
            // how much time one frame may catch up by Time.maximumDeltaTime.
            while (fixedClock + Time.fixedDeltaTime <= Time.time + 1e-5f)
            {
                fixedClock += Time.fixedDeltaTime;
                Time.inFixed = true;
                foreach (MonoBehaviour mb in Scripts()) if (Runs(mb) && mb.started) Call(mb, "FixedUpdate");
                foreach (Component c in SceneComponents(false).ToList()) if (Runs(c)) c.EngineFixedUpdate();
                Time.inFixed = false;
                StartPending();
            }
            StartPending(); // what an earlier Start created starts before its first Update
            foreach (MonoBehaviour mb in Scripts()) if (Runs(mb) && mb.started) Call(mb, "Update");
            foreach (Component c in SceneComponents(false).ToList()) if (Runs(c)) c.EngineUpdate();
            foreach (MonoBehaviour mb in SceneComponents(true).OfType<MonoBehaviour>())
                foreach (Invocation i in mb.invokes.ToList())
                {
                    if (i.at > Time.time + 1e-5f || !mb.invokes.Contains(i) || mb.destroyed) continue;
                    if (i.repeat > 0f) i.at += i.repeat;
                    else mb.invokes.Remove(i);
                    MethodInfo m = mb.GetType().GetMethod(i.method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                    if (m == null) { Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + i.method + " couldn't be called."); continue; }
                    try { m.Invoke(mb, null); }
                    catch (TargetInvocationException e) { Report(e.InnerException); }
                }
            Resume(c => c.steppedFrame < Time.frameCount && (c.wait == null || (c.wait is WaitForSeconds && c.resumeAt <= Time.time + 1e-5f)));
            foreach (MonoBehaviour mb in Scripts()) if (Runs(mb) && mb.started) Call(mb, "LateUpdate");
            Resume(c => c.wait is WaitForEndOfFrame);
            foreach (KeyValuePair<Object, float> d in destroys.ToList())
                if (d.Value <= Time.time + 1e-5f) { destroys.Remove(d); DestroyNow(d.Key); }
            inFrame = false;
            if (pendingScene != null) LoadScene(pendingScene);
        }

        static void StartPending()
        {
            foreach (MonoBehaviour mb in Scripts())
                if (!mb.started && Runs(mb) && mb.awoken) { mb.started = true; Call(mb, "Start"); }
        }

        internal static void LoadScene(string name)
        {
            if (inFrame || loading) { pendingScene = name; return; }
            pendingScene = null;
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject root in roots.ToArray()) DestroyNow(root);
            destroys.Clear();
            activeScene = name;
            loading = true;
            try { build(); }
            finally { loading = false; }
            Awaken(SceneComponents(false));
            if (pendingScene != null) LoadScene(pendingScene);
        }

        internal static void Reset()
        {
            foreach (GameObject root in roots.ToArray()) DestroyNow(root);
            roots.Clear();
            destroys.Clear();
            scenes.Clear();
            activeScene = "";
            pendingScene = null;
            inFrame = loading = false;
            Time.time = fixedClock = 0f;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f;
        }
    }

    // The host side: what the Unity player and editor do for the game. Only the host program and tests use it.
    public static class StandInHost
    {
        public static readonly List<Exception> Exceptions = new List<Exception>();
        public static readonly List<string> Logs = new List<string>();

        public static string DataRoot
        {
            get { return Application.root; }
            set { Application.root = value; PlayerPrefs.Unload(); }
        }

        public static void Reset()
        {
            Loop.Reset();
            Resources.placed.Clear();
            AssetBundle.loaded.Clear();
            AssetBundle.placed.Clear();
            Input.Clear();
            Exceptions.Clear();
            Logs.Clear();
            Application.isMobilePlatform = false;
            DataRoot = null;
        }

        public static void RegisterScene(string name, Action builder) { Loop.scenes[name] = builder; }
        public static void LoadScene(string name) { Loop.LoadScene(name); }
        public static string ActiveScene { get { return Loop.activeScene; } }

        public static void RunFrames(int frames, float frameTime = 1f / 60f)
        {
            for (int i = 0; i < frames; i++) Loop.Frame(frameTime);
        }

        public static void RunSeconds(float seconds, float frameTime = 1f / 60f)
        {
            RunFrames(Mathf.CeilToInt(seconds / frameTime - 1e-4f), frameTime);
        }

        public static void PlaceResource(string path, Object asset)
        {
            if (asset is GameObject go) Prefab(go);
            Resources.placed[path] = asset;
        }

        // Marks a hierarchy as a prefab asset: out of the scene, never awake, only copied by Instantiate.
        public static GameObject Prefab(GameObject go)
        {
            go.transform.SetParentQuiet(null);
            Loop.roots.Remove(go);
            go.assetRoot = true;
            return go;
        }

        // Places an asset that a bundle (a folder) holds but that is no file, such as a prefab, under its name.
        public static void PlaceInBundle(string bundle, Object asset)
        {
            if (asset is GameObject go) Prefab(go);
            AssetBundle.placed[System.IO.Path.Combine(System.IO.Path.GetFullPath(bundle), asset.name)] = asset;
        }

        public static void SetGrounded(WheelCollider wheel, bool grounded) { wheel.grounded = grounded; }
        public static void SetKey(KeyCode key, bool down) { Input.SetKey(key, down); }
        public static void SetTouches(params Touch[] touches) { Input.touches = touches; }
        public static void SetAcceleration(Vector3 acceleration) { Input.acceleration = acceleration; }
        public static void SetMobilePlatform(bool mobile) { Application.isMobilePlatform = mobile; }

        // Sends a message (a collision, a trigger) to every script on the object, as the physics engine would: to disabled
        // scripts too, as Unity sends collision events to them.
        public static void Send(GameObject go, string message, object arg)
        {
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) if (mb.gameObject.activeInHierarchy) Loop.Call(mb, message, arg);
        }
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
        /// <summary>
        /// Outside a frame the scene loads at once here, and inside a frame it loads at that
        /// frame's end, while Unity's LoadScene finishes loading in the next frame.
        /// </summary>
        public static void LoadScene(string sceneName) { Loop.LoadScene(sceneName); }
        public static Scene GetActiveScene() { return new Scene { name = Loop.activeScene }; }
    }
}
