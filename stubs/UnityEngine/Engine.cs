// Stand-in for the Unity engine's player loop, which the example drives one frame at a time: the
// scripts' Awake, Start and Update (called by name), agents, coroutines, invokes, timed destroys
// and scene loads. Time, WaitForSeconds, PlayerPrefs (in memory) and Input sit beside it.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Routine { public MonoBehaviour owner; public IEnumerator body; public long wakeFrame; public double wakeAt; }
        internal class Invoke { public MonoBehaviour owner; public string method; public double next; public float rate; }

        const double Early = 1e-4;
        const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static List<GameObject> roots = new List<GameObject>();
        internal static HashSet<GameObject> kept = new HashSet<GameObject>();
        internal static List<Invoke> invokes = new List<Invoke>();
        internal static List<KeyValuePair<double, Object>> destroys = new List<KeyValuePair<double, Object>>();
        static List<Routine> routines = new List<Routine>();
        static Dictionary<string, MethodInfo> found = new Dictionary<string, MethodInfo>();
        internal static double now;
        internal static float delta;
        static long frame;
        static bool building;
        internal static int pendingScene = -1, sceneIndex;
        internal static string sceneName;

        /// <summary>Builds scene N in code and answers its name; the example hands it in.</summary>
        public static System.Func<int, string> builder;

        public static void Reset()
        {
            foreach (GameObject go in roots.ToArray()) Object.Destroy(go);
            kept.Clear();
            routines.Clear();
            invokes.Clear();
            destroys.Clear();
            Input.touches.Clear();
            now = 0;
            Time.timeScale = 1;
            pendingScene = -1;
        }

        public static void Load(int index)
        {
            foreach (GameObject go in roots.ToArray())
            {
                if (!kept.Contains(go)) Object.Destroy(go);
            }
            destroys.RemoveAll(d => !d.Value);
            sceneIndex = index;
            building = true;
            try { sceneName = builder(index); }
            finally { building = false; }
            foreach (GameObject go in roots.ToArray()) AwakeTree(go);
        }

        public static void Frame(float seconds)
        {
            delta = seconds * Time.timeScale;
            now += delta;
            frame++;
            foreach (MonoBehaviour s in StartScripts())
            {
                if (s.started && Live(s)) Call(s, "Update");
            }
            foreach (GameObject go in ActiveObjects())
            {
                NavMeshAgent agent = go.GetComponent<NavMeshAgent>();
                if (agent && agent.enabled) agent.Move(delta);
            }
            foreach (Routine r in routines.ToArray())
            {
                if (frame >= r.wakeFrame && now >= r.wakeAt - Early) { routines.Remove(r); Resume(r); }
            }
            foreach (Invoke i in invokes.ToArray())
            {
                if (!i.owner) invokes.Remove(i);
                else if (now >= i.next - Early) { i.next += i.rate; Call(i.owner, i.method); }
            }
            foreach (KeyValuePair<double, Object> d in destroys.ToArray())
            {
                if (now >= d.Key - Early) { destroys.Remove(d); Object.Destroy(d.Value); }
            }
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                Load(index);
            }
        }

        /// <summary>The frame's start pass: each active script that has not started gets its Start, with no
        /// time passing; answers the active scripts. The example runs it before a tap or a shot acts.</summary>
        public static List<MonoBehaviour> StartScripts()
        {
            var scripts = new List<MonoBehaviour>();
            foreach (GameObject go in ActiveObjects())
            {
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour) scripts.Add((MonoBehaviour)c);
                }
            }
            foreach (MonoBehaviour s in scripts)
            {
                if (!s.started && Live(s)) { s.started = true; Call(s, "Start"); }
            }
            return scripts;
        }

        static bool Live(MonoBehaviour s) { return s && s.enabled && s.gameObject.activeInHierarchy; }

        internal static void Resume(Routine r)
        {
            if (!r.owner || !r.owner.gameObject.activeInHierarchy) return;
            try { if (!r.body.MoveNext()) return; }
            catch (System.Exception e) { Report(e); return; }
            var wait = r.body.Current as WaitForSeconds;
            r.wakeFrame = frame + 1;
            // Any yielded value other than WaitForSeconds, including a nested IEnumerator, just
            // waits one frame here, whereas Unity runs a nested IEnumerator as a coroutine and
            // waits for it to finish.
            r.wakeAt = wait == null ? 0 : now + wait.seconds;
            routines.Add(r);
        }

        internal static void AwakeTree(GameObject go)
        {
            if (building || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
            }
            foreach (Transform child in go.transform.children.ToArray()) AwakeTree(child.gameObject);
        }

        static void Call(object target, string method)
        {
            string key = target.GetType().FullName + "." + method;
            MethodInfo m;
            if (!found.TryGetValue(key, out m))
            {
                // Only parameterless methods are found, and their result is dropped, so a Start or
                // an invoked method written as an IEnumerator runs none of its body here, whereas
                // Unity starts it as a coroutine.
                m = found[key] = target.GetType().GetMethod(method, Methods, null, System.Type.EmptyTypes, null);
            }
            // As in the engine, a script's exception is reported and the frame goes on.
            try { if (m != null) m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null); }
            catch (System.Exception e) { Report(e); }
        }

        static void Report(System.Exception e) { System.Console.WriteLine("exception: " + e); }

        /// <summary>Every object active in the hierarchy, roots first in order, each before its children.</summary>
        public static IEnumerable<GameObject> ActiveObjects()
        {
            var all = new List<GameObject>();
            foreach (GameObject go in roots) Add(go, all);
            return all;
        }

        static void Add(GameObject go, List<GameObject> all)
        {
            if (!go.activeInHierarchy) return;
            all.Add(go);
            foreach (Transform child in go.transform.children) Add(child.gameObject, all);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;

        public static float time { get { return (float)Engine.now; } }

        public static float deltaTime { get { return Engine.delta; } }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class PlayerPrefs
    {
        internal static SortedDictionary<string, object> saved = new SortedDictionary<string, object>();

        public static int GetInt(string key) { object v; return saved.TryGetValue(key, out v) && v is int ? (int)v : 0; }

        public static void SetInt(string key, int value) { saved[key] = value; }

        public static float GetFloat(string key) { object v; return saved.TryGetValue(key, out v) && v is float ? (float)v : 0; }

        public static void SetFloat(string key, float value) { saved[key] = value; }

        public static void DeleteAll() { saved.Clear(); }
    }

    public static class Input
    {
        internal static List<Touch> touches = new List<Touch>();

        public static int touchCount { get { return touches.Count; } }

        public static Touch GetTouch(int index) { return touches[index]; }
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 deltaPosition;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The load happens at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) { Engine.pendingScene = sceneBuildIndex; }

        public static Scene GetActiveScene() { return new Scene { buildIndex = Engine.sceneIndex, name = Engine.sceneName }; }
    }

    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
    }
}
