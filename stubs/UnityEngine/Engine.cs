// Stand-in for the Unity engine's player loop, input, physics picking, resources, saved prefs and
// scene loading; Engine is the host's side of it (scenes, prefabs, frames, clicks, keys).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
        }

        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<GameObject> toDestroy = new List<GameObject>();
        internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static List<Routine> routines = new List<Routine>();
        internal static GameObject clicked;
        internal static KeyCode? pressed;
        internal static string sceneToLoad;
        static int frameCount;

        public static IEnumerable<GameObject> Roots { get { return roots; } }

        public static void AddScene(string name, Action builder) { scenes[name] = builder; }

        // A GameObject leaves the scene and becomes a prefab.
        public static void AddResource(Object resource)
        {
            roots.Remove(resource as GameObject);
            resources[resource.name] = resource;
        }

        // Input for the next frame.
        public static void Click(GameObject target) { clicked = target; }
        public static void Press(KeyCode key) { pressed = key; }

        public static void ApplicationPause(bool pause)
        {
            foreach (MonoBehaviour script in Scripts())
                Call(script, "OnApplicationPause", new object[] { pause });
        }

        public static void Frame(float seconds)
        {
            frameCount++;
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            // Unlike Unity, which runs Awake as soon as an active object's script is created,
            // Awake here waits for the next Frame, so a script added between frames does nothing
            // until then.
            foreach (MonoBehaviour script in Scripts())
                if (!script.awoken && script.gameObject.activeInHierarchy)
                {
                    script.awoken = true;
                    Call(script, "Awake");
                }
            foreach (MonoBehaviour script in Scripts())
                if (script.awoken && !script.started && script.enabled && script.gameObject.activeInHierarchy)
                {
                    script.started = true;
                    Call(script, "Start");
                }
            foreach (MonoBehaviour script in Scripts())
                if (script.started && script.enabled && script.gameObject.activeInHierarchy)
                    Call(script, "Update");
            foreach (Routine routine in routines.ToArray())
            {
                WaitForSeconds wait = routine.body.Current as WaitForSeconds;
                if (routine.owner.destroyed)
                    routines.Remove(routine);
                else if (routine.frame < frameCount && (wait == null || Time.time >= wait.until) && !Advance(routine))
                    routines.Remove(routine);
            }
            clicked = null;
            pressed = null;
            foreach (GameObject target in toDestroy)
                DestroyNow(target);
            toDestroy.Clear();
            if (sceneToLoad != null)
            {
                Application.loadedLevelName = sceneToLoad;
                sceneToLoad = null;
                foreach (GameObject root in roots.ToArray())
                    if (!root.kept)
                        DestroyNow(root);
                scenes[Application.loadedLevelName]();
            }
        }

        // For tests: drops all state.
        public static void Reset()
        {
            roots.Clear();
            toDestroy.Clear();
            resources.Clear();
            scenes.Clear();
            routines.Clear();
            clicked = null;
            pressed = null;
            sceneToLoad = null;
            frameCount = 0;
            Time.timeScale = 1;
            Time.time = 0;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            if (Advance(routine))
                routines.Add(routine);
        }

        static bool Advance(Routine routine)
        {
            routine.frame = frameCount;
            return routine.body.MoveNext();
        }

        internal static void Call(Component target, string method, object[] arguments = null)
        {
            MethodInfo found = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (found != null)
                found.Invoke(target, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }

        static List<MonoBehaviour> Scripts()
        {
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (GameObject root in roots)
                Collect(root, scripts);
            return scripts;
        }

        static void Collect(GameObject target, List<MonoBehaviour> scripts)
        {
            scripts.AddRange(target.components.OfType<MonoBehaviour>());
            foreach (Transform child in target.transform.children)
                Collect(child.gameObject, scripts);
        }

        static void DestroyNow(GameObject target)
        {
            if (target.destroyed)
                return;
            if (target.transform.parent is null) roots.Remove(target); else target.transform.parent.children.Remove(target.transform);
            MarkDestroyed(target);
        }

        static void MarkDestroyed(GameObject target)
        {
            target.destroyed = true;
            foreach (Component component in target.components)
            {
                component.destroyed = true;
                Call(component, "OnDestroy");
            }
            foreach (Transform child in target.transform.children)
                MarkDestroyed(child.gameObject);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Unity's Time.time is a public float that scripts read; here time is internal, so only
        /// the engine and WaitForSeconds see it.
        /// </summary>
        public static float timeScale = 1, deltaTime, unscaledDeltaTime;
        // A double: frames at timeScale 0.0001 would vanish in a float sum.
        internal static double time;
    }

    /// <summary>
    /// Only two keys exist, unlike Unity's full KeyCode enum, so the "key" command can parse no
    /// other.
    /// </summary>
    public enum KeyCode { Escape, UpArrow }

    public static class Input
    {
        /// <summary>
        /// Nothing here sets it, so it stays zero, whereas Unity reports the pointer position.
        /// </summary>
        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode key) { return Engine.pressed == key; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.clicked is object; }
    }

    // Picking is not rebuilt: the ray hits the collider of the object the host clicked, if still active.
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            if (Engine.clicked is null || !Engine.clicked.activeInHierarchy)
                return false;
            hit.collider = Engine.clicked.GetComponent<Collider>();
            return hit.collider != null;
        }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            Object found;
            Engine.resources.TryGetValue(path, out found);
            return found;
        }
    }

    /// <summary>
    /// Unity also has ReachableViaCarrierDataNetwork, which this enum lacks.
    /// </summary>
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static string loadedLevelName;

        public static NetworkReachability internetReachability
        {
            get
            {
                bool lan = NetworkInterface.GetAllNetworkInterfaces().Any(network =>
                    network.NetworkInterfaceType != NetworkInterfaceType.Loopback && network.OperationalStatus == OperationalStatus.Up);
                return lan ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
            }
        }

        // The scene is built at the frame's end.
        public static void LoadLevel(string name) { Engine.sceneToLoad = name; }
    }

    // A key=value text file in the current folder, written at each change.
    public static class PlayerPrefs
    {
        /// <summary>
        /// Only ints are stored, unlike Unity's PlayerPrefs, which also keeps floats and strings.
        /// </summary>
        const string path = "PlayerPrefs.txt";

        static Dictionary<string, int> Read()
        {
            if (!File.Exists(path))
                return new Dictionary<string, int>();
            return File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]));
        }

        public static bool HasKey(string key) { return Read().ContainsKey(key); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return Read().TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> values = Read();
            values[key] = value;
            File.WriteAllLines(path, values.Select(pair => pair.Key + "=" + pair.Value));
        }

        public static void DeleteAll() { File.WriteAllText(path, ""); }
    }
}
