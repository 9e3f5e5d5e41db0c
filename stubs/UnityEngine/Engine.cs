// Stand-in for the Unity engine: the frame loop, time, coroutines, input, screen, application and
// PlayerPrefs. Members marked (host) are for the program that runs the game and its tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>(host) Runs frames of 0.02 s over the objects of the loaded scenes.</summary>
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<GameObject> doomed = new List<GameObject>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, int at)> routines = new List<(MonoBehaviour, IEnumerator, int)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static int frame { get; private set; }

        /// <summary>Set by Application.Quit: the host loop stops.</summary>
        public static bool quit { get; internal set; }

        public static IReadOnlyList<GameObject> Objects => objects;

        public static void Frame()
        {
            frame++;
            Awaken();
            Each(mb =>
            {
                if (!mb.started)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            });
            if (Time.timeScale > 0)
            {
                Each(mb => Call(mb, "FixedUpdate"));
                Physics2D.Step();
            }
            Each(mb => Call(mb, "Update"));
            foreach (var r in routines.ToArray())
                if (r.owner == null)
                    routines.Remove(r);
                else if (frame >= r.at)
                {
                    routines.Remove(r);
                    StartCoroutine(r.owner, r.routine);
                }
            Animator.Step();
            Each(mb => Call(mb, "LateUpdate"));
            foreach (var go in doomed.ToArray())
                Kill(go);
            doomed.Clear();
            Input.EndFrame();
            SceneManagement.SceneManager.Activate();
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0 && !quit; i--)
                Frame();
        }

        /// <summary>Destroys every object, the kept ones too, and clears time, input and quit.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToArray())
                Kill(go);
            doomed.Clear();
            routines.Clear();
            Time.timeScale = 1;
            Input.EndFrame();
            Input.held.Clear();
            Screen.SetResolution(1920, 1080, true);
            quit = false;
            frame = 0;
        }

        internal static void Awaken() => Each(mb =>
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
        });

        // Scripts of objects active in hierarchy, in creation order.
        static void Each(Action<MonoBehaviour> action)
        {
            foreach (var go in objects.ToArray())
                foreach (var c in go.components.ToArray())
                    if (c is MonoBehaviour mb && mb.enabled && go.activeInHierarchy && !go.destroyed)
                        action(mb);
        }

        /// <summary>Calls the named method with no parameter or with the one value; false if there is
        /// none. An exception is printed and the game goes on, as in Unity.</summary>
        internal static bool Call(MonoBehaviour mb, string name, object value = null)
        {
            var key = (mb.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
            {
                for (var t = mb.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                methods[key] = method;
            }
            if (method == null)
                return false;
            try
            {
                method.Invoke(mb, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine($"{mb.GetType().Name}.{name}: {e.InnerException}");
            }
            return true;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            try
            {
                if (!routine.MoveNext())
                    return;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"{owner.GetType().Name} coroutine: {e}");
                return;
            }
            // yield return null waits for the next frame, WaitForSecondsRealtime for its unscaled time.
            int wait = routine.Current is WaitForSecondsRealtime w ? (int)Math.Ceiling(w.seconds / FrameTime - 0.001) : 1;
            routines.Add((owner, routine, frame + Math.Max(wait, 1)));
        }

        internal static void Doom(GameObject go) => doomed.Add(go);

        static void Kill(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (var child in go.transform.children.ToArray())
                Kill(child.gameObject);
        }

        /// <summary>Destroys all but the objects kept through loads.</summary>
        internal static void Unload()
        {
            foreach (var go in objects.ToArray())
            {
                var root = go.transform;
                while (root.parent != null)
                    root = root.parent;
                if (!root.gameObject.dontDestroy)
                    Kill(go);
            }
        }

        /// <summary>(host) Takes a prefab and its children out of the scene: nothing runs or finds them,
        /// and Instantiate makes the copies that play.</summary>
        public static GameObject KeepOut(GameObject prefab)
        {
            objects.Remove(prefab);
            foreach (var child in prefab.transform.children)
                KeepOut(child.gameObject);
            return prefab;
        }
    }

    public sealed class WaitForSecondsRealtime
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float time) => seconds = time;
    }

    public static class Time
    {
        public static float timeScale = 1;

        public static float deltaTime => Engine.FrameTime * timeScale;

        public static float unscaledDeltaTime => Engine.FrameTime;
    }

    public enum KeyCode { None, Space, Escape, A, D, F, R, UpArrow, DownArrow, RightArrow, LeftArrow }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static bool cleared;

        /// <summary>(host) The key goes down now and stays held until released.</summary>
        public static void Press(KeyCode key)
        {
            held.Add(key);
            down.Add(key);
        }

        /// <summary>(host)</summary>
        public static void Release(KeyCode key)
        {
            held.Remove(key);
            up.Add(key);
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            cleared = false;
        }

        public static bool GetKey(KeyCode key) => !cleared && held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => !cleared && down.Contains(key);

        public static bool GetKeyUp(KeyCode key) => !cleared && up.Contains(key);

        public static float GetAxis(string axisName) => axisName == "Horizontal"
            ? (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0)
            : 0;

        /// <summary>No key counts for the rest of the frame.</summary>
        public static void ResetInputAxes() => cleared = true;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;

        public static int height { get; private set; } = 1080;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }

    /// <summary>Values kept in a file of the working folder, so that they last between runs.</summary>
    public static class PlayerPrefs
    {
        const string File = "playerprefs.txt";
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values => values ??= System.IO.File.Exists(File)
            ? System.IO.File.ReadAllLines(File).Where(l => l.Contains('=')).ToDictionary(l => l.Split('=')[0], l => l.Substring(l.IndexOf('=') + 1))
            : new Dictionary<string, string>();

        static void Save() => System.IO.File.WriteAllLines(File, Values.Select(p => p.Key + "=" + p.Value));

        public static float GetFloat(string key, float defaultValue) =>
            Values.TryGetValue(key, out var v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;

        public static void SetFloat(string key, float value)
        {
            Values[key] = value.ToString(CultureInfo.InvariantCulture);
            Save();
        }

        public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out var v) ? v : defaultValue;

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }
}
