// Stand-in for the Unity engine: the frame loop, time, input, the cursor and scene loading. The host
// (play/) sets the build settings and input settings, loads a scene and steps frames.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's side: the scene's objects and one frame at a time, in Unity's order.</summary>
    public static class Engine
    {
        public static readonly List<GameObject> Objects = new();
        public static string[] Scenes = { };
        public static Action<int> Build;
        public static Dictionary<string, (KeyCode negative, KeyCode positive)> Axes = new();
        public static int Frame;
        public static bool HasQuit;
        internal static readonly List<MonoBehaviour> fresh = new();
        internal static readonly List<GameObject> doomed = new();
        internal static int load = -1;
        internal static HashSet<KeyCode> held = new(), before = new();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, double until)> routines = new();
        static double time;

        /// <summary>Starts the game afresh on a scene, as launching the player does.</summary>
        public static void Boot(int scene)
        {
            Time.timeScale = 1;
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
            Frame = 0;
            HasQuit = false;
            held.Clear();
            Load(scene);
        }

        /// <summary>Clears the scene and has the host build the one asked for.</summary>
        public static void Load(int scene)
        {
            load = -1;
            Objects.Clear();
            fresh.Clear();
            doomed.Clear();
            routines.Clear();
            Physics2D.contacts.Clear();
            Application.loadedLevel = scene;
            Build(scene);
        }

        /// <summary>Takes an object out of the scene, to be cloned by Instantiate.</summary>
        public static GameObject Prefab(GameObject go)
        {
            Remove(go);
            return go;
        }

        /// <summary>One frame of 1/50 s, holding these keys.</summary>
        public static void Step(params KeyCode[] keys)
        {
            before = held;
            held = new HashSet<KeyCode>(keys);
            Frame++;
            time += Time.deltaTime;
            var starting = fresh.ToList();
            fresh.Clear();
            foreach (var behaviour in starting)
                Send(behaviour, "Awake");
            foreach (var behaviour in starting)
            {
                Send(behaviour, "Start");
                behaviour.started = true;
            }
            Physics2D.Step();
            foreach (var behaviour in Objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.started))
                Send(behaviour, "Update");
            foreach (var r in routines.ToList())
                if (time >= r.until - 1e-4 && routines.Remove(r))
                    Resume(r.owner, r.routine);
            foreach (var go in doomed)
                Remove(go);
            doomed.Clear();
            if (load >= 0)
                Load(load);
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((owner, routine, time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
        }

        /// <summary>Calls a message by name, private or public, on each enabled behaviour of an active object.</summary>
        internal static void Send(GameObject go, string message, object argument)
        {
            foreach (var behaviour in go.components.OfType<MonoBehaviour>().ToList())
                Send(behaviour, message, argument);
        }

        static void Send(MonoBehaviour behaviour, string message, params object[] arguments)
        {
            if (!behaviour.enabled || !behaviour.gameObject.activeInHierarchy)
                return;
            var method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(behaviour, method.GetParameters().Length == 0 ? null : arguments);
            }
            catch (TargetInvocationException e)
            {
                // As in Unity, a script's exception is logged and the frame goes on.
                Console.Error.WriteLine(e.InnerException);
            }
        }

        static void Remove(GameObject go)
        {
            foreach (var child in go.transform.children.ToList())
                Remove(child.gameObject);
            go.transform.parent?.children.Remove(go.transform);
            Objects.Remove(go);
            fresh.RemoveAll(b => b.gameObject == go);
            routines.RemoveAll(r => r.owner.gameObject == go);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime => 0.02f * timeScale;
    }

    public enum KeyCode { None, A, D, H, S, W, Space, LeftShift, RightShift, RightAlt, LeftArrow, RightArrow, UpArrow, DownArrow, Escape }

    /// <summary>Axes and buttons come from the host's input settings (Engine.Axes).</summary>
    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.held.Contains(key) && !Engine.before.Contains(key);

        public static float GetAxis(string axisName) =>
            (Engine.held.Contains(Engine.Axes[axisName].positive) ? 1 : 0) - (Engine.held.Contains(Engine.Axes[axisName].negative) ? 1 : 0);

        public static bool GetButtonDown(string buttonName) => GetKeyDown(Engine.Axes[buttonName].positive);
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        /// <summary>Done at the end of the frame.</summary>
        public static void LoadLevel(int index) => Engine.load = index;

        public static void LoadLevel(string name) => LoadLevel(Array.IndexOf(Engine.Scenes, name));

        public static void Quit() => Engine.HasQuit = true;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
