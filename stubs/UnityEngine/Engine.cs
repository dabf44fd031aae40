// Stand-in for the Unity player's loop: the world of live objects, component lifetime,
// frames (Start, FixedUpdate, Update, Invoke, coroutines, LateUpdate, end of frame,
// Destroy), scene loads and callbacks posted from other threads. The host and the tests drive it.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 30f;

        /// <summary>The scene table: each scene's root components, by scene name.</summary>
        public static readonly Dictionary<string, Type[]> Scenes = new Dictionary<string, Type[]>();

        /// <summary>Sets the serialized values that a scene would hold on a root component.</summary>
        public static Action<Component> Configure;

        public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
        static string pendingScene;
        static AsyncOperation pendingOperation;
        static float fixedTime;

        /// <summary>Runs at each Reset, for stand-ins that keep state for a run.</summary>
        internal static event Action Resetting;

        internal class Invocation
        {
            public string method;
            public float due, repeat;
        }

        /// <summary>Ends the running world and starts an empty one whose saved data lives under dataPath.</summary>
        public static void Reset(string persistentDataPath)
        {
            foreach (GameObject go in AllObjects().Where(g => g.transform.parent == null).ToArray())
                DestroyNow(go);
            objects.Clear();
            doomed.Clear();
            while (posted.TryDequeue(out _)) { }
            pendingScene = null;
            pendingOperation = null;
            fixedTime = 0f;
            Time.Reset();
            Random.InitState(Environment.TickCount);
            Application.persistentDataPath = persistentDataPath;
            Directory.CreateDirectory(persistentDataPath);
            PlayerPrefs.Load();
            Resources.Clear();
            SceneManager.active = new Scene();
            if (Resetting != null) Resetting();
        }

        /// <summary>Runs an action on the main thread at the start of the next frame; safe from any thread.</summary>
        public static void Post(Action action) { posted.Enqueue(action); }

        /// <summary>Runs the action on the main thread once the game time has gone on by the seconds.</summary>
        internal static void After(float seconds, Action action)
        {
            float at = Time.time + seconds;
            Action tick = null;
            tick = delegate
            {
                if (Time.time >= at) action();
                else Post(tick);
            };
            Post(tick);
        }

        /// <summary>Runs whole frames covering the given seconds of game time.</summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void Frame()
        {
            Time.Advance();
            for (int n = posted.Count; n > 0 && posted.TryDequeue(out Action action); n--) Guard(action);
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                LoadNow(scene);
            }
            ProgressAsyncLoad();

            foreach (MonoBehaviour mb in Behaviours())
            {
                if (mb.started || !mb.isActiveAndEnabled || mb.destroyed) continue;
                mb.started = true;
                if (Message(mb, "Start") is IEnumerator routine) mb.StartCoroutine(routine);
            }
            fixedTime += Time.deltaTime;
            while (fixedTime >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
            {
                fixedTime -= Time.fixedDeltaTime;
                Each("FixedUpdate");
            }
            Each("Update");
            foreach (MonoBehaviour mb in Behaviours()) RunInvocations(mb);
            foreach (MonoBehaviour mb in Behaviours()) StepCoroutines(mb, false);
            Each("LateUpdate");
            foreach (MonoBehaviour mb in Behaviours()) StepCoroutines(mb, true);

            // Objects whose Destroy time has come are removed only here, after the end-of-frame
            // coroutines have run, so those coroutines can still find them. Unity removes
            // destroyed objects before rendering, and so before WaitForEndOfFrame resumes.
            foreach (KeyValuePair<Object, float> d in doomed.ToArray())
            {
                if (d.Value > Time.time) continue;
                doomed.Remove(d);
                DestroyNow(d.Key);
            }
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && mb.isActiveAndEnabled && !mb.destroyed) Message(mb, message);
        }

        static MonoBehaviour[] Behaviours()
        {
            return objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray();
        }

        /// <summary>The live objects that have no parent, in the order they came.</summary>
        public static GameObject[] Roots() { return AllObjects().Where(go => go.transform.parent == null).ToArray(); }

        internal static IEnumerable<GameObject> AllObjects() { return objects.Where(go => !go.destroyed).ToArray(); }

        internal static void Register(GameObject go)
        {
            go.live = true;
            if (!objects.Contains(go)) objects.Add(go);
            foreach (Transform child in go.transform.children) Register(child.gameObject);
        }

        // Lifetime ------------------------------------------------------------------

        internal static void Wake(MonoBehaviour mb)
        {
            if (mb.awoken) return;
            mb.awoken = true;
            Message(mb, "Awake");
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Message(mb, "OnEnable");
        }

        /// <summary>The object has just become active in the hierarchy: wake or enable what it holds.</summary>
        internal static void Activate(GameObject go)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (!go.activeInHierarchy || mb.destroyed) continue;
                if (!mb.awoken) Wake(mb);
                else if (mb.enabled) Message(mb, "OnEnable");
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Activate(child.gameObject);
        }

        /// <summary>The object is leaving the hierarchy's active part: disable what it holds.</summary>
        internal static void Deactivate(GameObject go)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (mb.awoken && mb.enabled && !mb.destroyed) Message(mb, "OnDisable");
                mb.StopAllCoroutines();
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                Dispose(go);
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb && mb.awoken)
                {
                    if (mb.isActiveAndEnabled) Message(mb, "OnDisable");
                    mb.StopAllCoroutines();
                    mb.invocations.Clear();
                    Message(mb, "OnDestroy");
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void Dispose(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) Dispose(child.gameObject);
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
            {
                mb.invocations.Clear();
                if (mb.awoken && !mb.destroyed) Message(mb, "OnDestroy");
            }
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
            objects.Remove(go);
        }

        // Messages ------------------------------------------------------------------

        internal static MethodInfo FindMessage(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            if (messages.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod);
            messages[key] = found;
            return found;
        }

        internal static object Message(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMessage(mb.GetType(), name);
            if (m == null || m.GetParameters().Length != 0) return null;
            return Call(mb, m, null);
        }

        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        static void RunInvocations(MonoBehaviour mb)
        {
            foreach (Invocation i in mb.invocations.ToArray())
            {
                if (i.due > Time.time || mb.destroyed || !mb.invocations.Contains(i)) continue;
                if (i.repeat > 0f) i.due += i.repeat;
                else mb.invocations.Remove(i);
                MethodInfo m = FindMessage(mb.GetType(), i.method);
                if (m == null) Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + i.method + " couldn't be called.");
                else Call(mb, m, null);
            }
        }

        // Coroutines ----------------------------------------------------------------

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            Coroutine c = new Coroutine(mb, routine);
            mb.coroutines.Add(c);
            c.Step();
            return c;
        }

        static void StepCoroutines(MonoBehaviour mb, bool endOfFrame)
        {
            foreach (Coroutine c in mb.coroutines.ToArray())
                if (c.Ready(endOfFrame)) c.Step();
        }

        // Scenes --------------------------------------------------------------------

        internal static void RequestScene(string name, AsyncOperation operation)
        {
            if (!Scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            if (operation == null) pendingScene = name;
            else pendingOperation = operation.ForScene(name);
        }

        static void ProgressAsyncLoad()
        {
            AsyncOperation op = pendingOperation;
            if (op == null) return;
            // Progress jumps to 0.9 on the first frame after the request, and the scene loads on
            // the next frame if activation is allowed. In Unity, progress climbs over as many
            // frames as the load really takes.
            if (op.progress < 0.9f) { op.progress = 0.9f; return; }
            if (!op.allowSceneActivation) return;
            pendingOperation = null;
            LoadNow(op.scene);
            op.progress = 1f;
            op.isDone = true;
        }

        /// <summary>Loads a scene at once: what is not kept across loads goes, the scene's roots come.</summary>
        public static void LoadNow(string name)
        {
            foreach (GameObject go in AllObjects().Where(g => g.transform.parent == null && !g.keepOnLoad).ToArray())
                DestroyNow(go);
            SceneManager.active = new Scene(name);
            List<GameObject> roots = new List<GameObject>();
            foreach (Type type in Scenes[name])
            {
                GameObject go = Prefabs.Build(type.Name, new[] { type });
                if (Configure != null) Guard(() => Configure(go.GetComponent(type)));
                roots.Add(go);
            }
            foreach (GameObject go in roots) Register(go);
            foreach (GameObject go in roots) if (go.activeInHierarchy) Activate(go);
        }
    }
}
