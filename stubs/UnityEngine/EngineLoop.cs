// Stand-in for Unity's engine (UnityEngine): the host's frame loop (not Unity API) that the start and the tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Runs frames as Unity's player loop does: pending Starts, FixedUpdate, Update, coroutines, Invokes,
    /// LateUpdate, end-of-frame coroutines, pending Destroys, then the simulated clock moves one step.
    /// </summary>
    public static class EngineLoop
    {
        class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float at;
        }

        public static float FrameStep = 1f / 30f;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> pendingStarts = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static bool inFrame;
        static string pendingScene;

        public static IEnumerable<GameObject> AllObjects { get { return objects.ToArray(); } }
        public static bool QuitRequested { get; internal set; }
        public static NetworkReachability Reachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void Frame()
        {
            inFrame = true;
            try
            {
                Time.BeginFrame();
                RunStarts();
                List<MonoBehaviour> behaviours = Behaviours();
                CallAll(behaviours, "FixedUpdate");
                CallAll(behaviours, "Update");
                RunCoroutines(false);
                RunInvokes();
                CallAll(behaviours, "LateUpdate");
                RunCoroutines(true);
                RunDestroys();
            }
            finally { inFrame = false; }
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                LoadScene(scene);
            }
            Time.EndFrame();
        }

        /// <summary>Runs seconds/FrameStep frames (unscaled, so it ends while the game is paused); stops once Quit was asked.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameStep - 0.0001f);
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }

        /// <summary>Destroys every object (without messages), forgets scenes, coroutines and invokes, restarts the clock and reloads PlayerPrefs on next use.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) go.DestroyHierarchy(false);
            objects.Clear();
            pendingStarts.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingDestroys.Clear();
            scenes.Clear();
            pendingScene = null;
            QuitRequested = false;
            Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Time.Reset();
            // UNITY_RANDOM_SEED makes the random sequence repeat from start to start.
            string seed = Environment.GetEnvironmentVariable("UNITY_RANDOM_SEED");
            if (!string.IsNullOrEmpty(seed)) Random.InitState(int.Parse(seed));
            PlayerPrefs.DropCache();
            Application.ResetState();
        }

        public static void RegisterScene(string name, Action build)
        {
            scenes.RemoveAll(s => s.Key == name);
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        /// <summary>Destroys the objects not kept by DontDestroyOnLoad, then builds the registered scene (at the end of the frame when called inside one).</summary>
        public static void LoadScene(string name)
        {
            int index = scenes.FindIndex(s => s.Key == name);
            if (index < 0)
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered");
                return;
            }
            if (inFrame) { pendingScene = name; return; }
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.dontDestroyOnLoad) go.DestroyHierarchy(true);
            // As in Unity, the scene's objects are all made and linked before any of them wakes:
            // Awake and OnEnable run afterwards, object by object in the order they were made.
            var before = new HashSet<GameObject>(objects);
            loading = true;
            try { scenes[index].Value(); }
            finally { loading = false; }
            foreach (GameObject go in objects.ToArray())
                if (!before.Contains(go) && !go.destroyed && go.activeInHierarchy) go.OnActivated();
        }

        internal static bool loading;

        public static void BroadcastApplicationPause(bool paused) { Broadcast("OnApplicationPause", paused); }

        internal static void Broadcast(string message, object value)
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.awakened && !mb.destroyed) Messages.Send(mb, message, value, value != null);
        }

        // ---- objects ----
        internal static void Register(GameObject go) { objects.Add(go); }
        internal static void Unregister(GameObject go) { objects.Remove(go); }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.ComponentList) if (c is MonoBehaviour mb) list.Add(mb);
            return list;
        }

        /// <summary>Calls a per-frame message on the behaviours that were started when the frame's updates began.</summary>
        static void CallAll(List<MonoBehaviour> behaviours, string message)
        {
            foreach (MonoBehaviour mb in behaviours)
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled && Messages.Has(mb, message)) Messages.Call(mb, message);
        }

        internal static void QueueStart(MonoBehaviour mb) { if (!pendingStarts.Contains(mb)) pendingStarts.Add(mb); }

        static void RunStarts()
        {
            while (pendingStarts.Count > 0)
            {
                MonoBehaviour[] batch = pendingStarts.ToArray();
                pendingStarts.Clear();
                foreach (MonoBehaviour mb in batch)
                {
                    if (mb.started || mb.destroyed || !mb.isActiveAndEnabled) continue;
                    mb.started = true;
                    Messages.Call(mb, "Start");
                }
            }
        }

        // ---- coroutines ----
        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var c = new Coroutine(owner, routine, methodName);
            coroutines.Add(c);
            c.Step();
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines)
                if (c.owner == (object)owner && (which == null || which(c))) c.done = true;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (c.Ready(endOfFrame)) c.Step();
            coroutines.RemoveAll(c => c.done);
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
        {
            invokes.Add(new Invocation { owner = owner, method = method, at = Time.time + delay });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
        }

        /// <summary>Due invokes run once while their object is active (they wait while it is off).</summary>
        static void RunInvokes()
        {
            foreach (Invocation inv in invokes.Where(i => i.at <= Time.time).ToArray())
            {
                if (!invokes.Contains(inv)) continue;
                if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
                if (!inv.owner.gameObject.activeInHierarchy) continue;
                invokes.Remove(inv);
                if (!Messages.Call(inv.owner, inv.method))
                    Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
            }
        }

        // ---- Destroy ----
        internal static void ScheduleDestroy(Object obj, float delay)
        {
            pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        static void RunDestroys()
        {
            var due = pendingDestroys.Where(p => p.Value <= Time.time).ToList();
            pendingDestroys.RemoveAll(p => p.Value <= Time.time);
            foreach (var p in due) Object.DestroyNow(p.Key, true);
        }
    }
}
