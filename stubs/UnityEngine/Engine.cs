// Stand-in for the Unity engine's player loop and its static services (UnityEngine): messages sent
// by name, coroutines, Invoke, Destroy, Instantiate's cloning, Time, Application, PlayerPrefs,
// Input, Screen and Debug. Not the engine: EngineHost is the host's one call to advance it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the stand-in: it advances the engine by frames. Each frame runs Start
    /// for new behaviours, the fixed steps (FixedUpdate, physics, trigger and collision messages),
    /// Photon's callbacks, Update, coroutines and Invoke, LateUpdate, OnGUI, network serialization
    /// and, last, the destroys that are due.
    /// </summary>
    public static class EngineHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        static readonly List<(Object target, float time)> destroys = new List<(Object, float)>();
        static float fixedAccumulator;
        internal static bool inFixedStep, inGUI;
        internal static Vector2? click;

        /// <summary>Real seconds that each frame lasts.</summary>
        public static float FrameTime = 0.02f;
        public const float FixedDeltaTime = 0.02f;
        /// <summary>Every exception that a message, coroutine or Invoke threw, as the console logs it.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        internal sealed class Pending
        {
            public readonly MonoBehaviour owner; public readonly string method; public readonly float time;
            public Pending(MonoBehaviour owner, string method, float time) { this.owner = owner; this.method = method; this.time = time; }
        }

        /// <summary>Makes a new, empty world: no objects, prefs, input or stand-in state, time 0.</summary>
        public static void Reset()
        {
            foreach (GameObject o in objects) { o.destroyed = true; o.components.ForEach(c => c.destroyed = true); }
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear(); Errors.Clear();
            fixedAccumulator = 0; click = null;
            Time.Reset();
            PlayerPrefs.DeleteAll();
            Input.Reset();
            Screen.width = 1280; Screen.height = 720;
            Application.Reset();
            Network.peerType = NetworkPeerType.Disconnected;
            Physics.Reset();
            TouchControlsKit.TCKInput.Reset();
            PhotonNetwork.Reset();
            GooglePlayConnection.Reset();
            GameCenterManager.Reset();
            IOSRateUsPopUp.Reset();
        }

        /// <summary>
        /// Makes an object a prefab: it and the children put under it get no messages, are not
        /// found by tag and stay on LoadLevel; Instantiate makes live clones of it. Mark the root
        /// before components are added under it.
        /// </summary>
        public static GameObject AsPrefab(GameObject root)
        {
            root.prefab = true;
            return root;
        }

        /// <summary>A click at this GUI point (origin top left) for the next frame's OnGUI.</summary>
        public static void Click(float x, float y) => click = new Vector2(x, y);

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Step();
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) Frame();
        }

        static void Frame()
        {
            Time.BeginFrame(FrameTime);
            StartNew();
            fixedAccumulator += FrameTime * Time.timeScale;
            while (Time.timeScale > 0 && fixedAccumulator >= FixedDeltaTime - 1e-6f)
            {
                fixedAccumulator -= FixedDeltaTime;
                inFixedStep = true;
                Broadcast("FixedUpdate");
                Physics.Step(FixedDeltaTime);
                inFixedStep = false;
                StartNew();
            }
            PhotonNetwork.DispatchCallbacks();
            Broadcast("Update");
            RunCoroutines();
            Broadcast("LateUpdate");
            inGUI = true;
            // OnGUI runs once per frame here and sees the host's click only in that one call;
            // Unity calls OnGUI several times a frame, once for each GUI event such as layout and
            // repaint.
            Broadcast("OnGUI");
            inGUI = false;
            click = null;
            PhotonNetwork.Serialize();
            NetworkView.SerializeAll();
            TouchControlsKit.TCKInput.EndFrame();
            ProcessDestroys();
        }

        static void StartNew()
        {
            foreach (Behaviour b in behaviours.ToList())
            {
                if (b.started || b.destroyed || !b.enabled || !b.gameObject.Live) continue;
                b.started = true;
                object result = Send(b, "Start");
                if (result is IEnumerator routine && b is MonoBehaviour mb) StartCoroutine(mb, routine);
            }
        }

        internal static void Broadcast(string message, params object[] args) => Broadcast(true, message, args);

        /// <summary>To every live enabled behaviour; Start not yet run bars only the engine's own loop messages.</summary>
        internal static void Broadcast(bool startedOnly, string message, params object[] args)
        {
            foreach (Behaviour b in behaviours.ToList())
                if (!b.destroyed && b.enabled && (b.started || !startedOnly) && b.gameObject.Live) Send(b, message, args);
        }

        /// <summary>Sends a message to every live behaviour on one object.</summary>
        internal static void SendToObject(GameObject go, string message, params object[] args)
        {
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
                if (!b.destroyed && b.enabled && go.Live) Send(b, message, args);
        }

        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>The most derived method of that name, any visibility; none is no error.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            if (methods.TryGetValue((type, name, argCount), out MethodInfo found)) return found;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                MethodInfo[] candidates = t.GetMethods(flags).Where(m => m.Name == name).ToArray();
                found = candidates.FirstOrDefault(m => m.GetParameters().Length == argCount) ?? candidates.FirstOrDefault(m => m.GetParameters().Length == 0);
            }
            methods[(type, name, argCount)] = found;
            return found;
        }

        internal static object Send(Object target, string message, params object[] args)
        {
            MethodInfo m = FindMethod(target.GetType(), message, args.Length);
            if (m == null) return null;
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Log(e.InnerException);
                return null;
            }
        }

        internal static void Log(Exception e)
        {
            Errors.Add(e);
            Console.Error.WriteLine(e);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            Resume(c);
            return c;
        }

        /// <summary>Runs a coroutine to its next yield and works out when it may go on.</summary>
        static void Resume(Coroutine c)
        {
            coroutines.Remove(c);
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Log(e); return; }
            if (!more) return;
            object y = c.routine.Current;
            if (y is WaitForSeconds w) { float until = Time.time + w.seconds; c.ready = () => Time.time >= until; }
            else if (y is WWW www) c.ready = () => www.isDone;
            else { int frame = Time.frameCount; c.ready = () => Time.frameCount > frame; }
            coroutines.Add(c);
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.owner.destroyed || !c.owner.gameObject.Live) { coroutines.Remove(c); continue; }
                if (c.ready()) Resume(c);
            }
            foreach (Pending p in invokes.Where(p => p.time <= Time.time).ToList())
            {
                invokes.Remove(p);
                if (!p.owner.destroyed && p.owner.gameObject.Live) Send(p.owner, p.method);
            }
        }

        internal static void ScheduleDestroy(Object target, float time) => destroys.Add((target, time));

        static void ProcessDestroys()
        {
            foreach (var d in destroys.Where(d => d.time <= Time.time).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.target);
            }
        }

        internal static void DestroyNow(Object target)
        {
            // A Transform is left alone here without any message; Unity also refuses to destroy
            // it, but logs an error.
            if (target.destroyed || target is Transform) return;
            if (target is GameObject go)
            {
                bool live = go.Live;
                go.ForHierarchy(b =>
                {
                    if (live && b.enabled && b.awoken) Send(b, "OnDisable");
                    if (b.awoken) Send(b, "OnDestroy");
                });
                MarkDestroyed(go);
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (target is Component c)
            {
                if (c is Behaviour b && b.awoken)
                {
                    if (b.enabled && c.gameObject.Live) Send(b, "OnDisable");
                    Send(b, "OnDestroy");
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                if (c is Behaviour bb) behaviours.Remove(bb);
            }
            else target.destroyed = true;
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                if (c is Behaviour b) behaviours.Remove(b);
            }
            foreach (Transform child in go.transform.children.ToList()) MarkDestroyed(child.gameObject);
        }

        internal static void LoadLevel()
        {
            foreach (GameObject root in objects.Where(o => o.transform.parent is null && !o.keptOnLoad && !o.prefab).ToList())
                ScheduleDestroy(root, Time.time);
        }
    }

    /// <summary>Copies a hierarchy for Instantiate, as the engine's serialization does.</summary>
    static class Cloning
    {
        /// <summary>The copy, not yet awake, named as the engine names clones.</summary>
        internal static GameObject Clone(GameObject source, Vector3 position, Quaternion rotation, Dictionary<Object, Object> map)
        {
            GameObject clone = CloneHierarchy(source, null, map);
            clone.name = source.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            CopyFields(map);
            return clone;
        }

        internal static GameObject CloneHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = clone;
            map[source.transform] = clone.transform;
            if (!(parent is null)) { clone.transform.SetParent(parent); }
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localRotation = source.transform.localRotation;
            clone.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b) ((Behaviour)copy).enabledState = b.enabledState;
                clone.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children) CloneHierarchy(child.gameObject, clone.transform, map);
            return clone;
        }

        /// <summary>
        /// Copies the serialized fields of each component (public and not NonSerialized; every
        /// field of a stand-in's own types) and points references into the copied hierarchy at
        /// the copies.
        /// </summary>
        internal static void CopyFields(Dictionary<Object, Object> map)
        {
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
            {
                bool standIn = pair.Key.GetType().Assembly == typeof(Object).Assembly;
                for (Type t = pair.Key.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Fields of the game's own types are copied only when public and not
                        // NonSerialized, so a private field marked SerializeField keeps its
                        // default in the clone; Unity copies such fields.
                        if (!standIn && (!f.IsPublic || f.IsNotSerialized)) continue;
                        f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
                    }
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array a && !(value is string))
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            // Anything else is the same object in the source and the clone, such as a List or an
            // instance of a serializable class; Unity's serialization gives the clone its own copy
            // of these.
            return value;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        static float frameDelta, levelLoadTime;
        internal static float time;
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1;
        public static float realtimeSinceStartup { get; private set; }
        public static float deltaTime => EngineHost.inFixedStep ? EngineHost.FixedDeltaTime : frameDelta * timeScale;
        public static float unscaledDeltaTime => frameDelta;
        public static float timeSinceLevelLoad => time - levelLoadTime;

        internal static void BeginFrame(float delta)
        {
            frameCount++;
            frameDelta = delta;
            realtimeSinceStartup += delta;
            time += delta * timeScale;
        }

        internal static void LevelLoaded() => levelLoadTime = time;

        internal static void Reset()
        {
            time = frameDelta = levelLoadTime = realtimeSinceStartup = 0;
            frameCount = 0;
            timeScale = 1;
        }
    }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; }
        public static int targetFrameRate { get; set; }
        /// <summary>The level that LoadLevel asked for last, and the address that OpenURL opened last.</summary>
        public static string loadedLevelName { get; private set; }
        public static string openedURL { get; private set; }

        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            // Unlike Unity, no scene is loaded and nothing new appears: the current root objects,
            // other than kept ones and prefabs, are only scheduled for destruction at the end of
            // this frame.
            EngineHost.LoadLevel();
            Time.LevelLoaded();
        }

        /// <summary>
        /// Only records the address; Unity opens it in the browser or in the app that handles it.
        /// </summary>
        public static void OpenURL(string url) => openedURL = url;

        internal static void Reset()
        {
            platform = RuntimePlatform.LinuxPlayer;
            loadedLevelName = openedURL = null;
            targetFrameRate = 0;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// The values live in memory for this run only, and EngineHost.Reset clears them; Unity
        /// keeps player prefs on disk between runs.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        /// <summary>
        /// There is no SetFloat here, so this always returns defaultValue; Unity's PlayerPrefs has
        /// SetFloat.
        /// </summary>
        public static float GetFloat(string key, float defaultValue) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    /// <summary>Input as the host sets it: axes, held buttons, the accelerometer and the mouse.</summary>
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> buttons = new HashSet<string>();
        public static Vector3 acceleration { get; set; }
        public static Vector3 mousePosition { get; set; }
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
        public static bool GetButton(string buttonName) => buttons.Contains(buttonName);
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        public static void SetButton(string buttonName, bool held) { if (held) buttons.Add(buttonName); else buttons.Remove(buttonName); }

        internal static void Reset()
        {
            axes.Clear(); buttons.Clear();
            acceleration = mousePosition = Vector3.zero;
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}
