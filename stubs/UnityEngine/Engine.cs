/*
 * Stand-in for Unity's player loop and frame state (not the engine itself): Engine runs one frame
 * (Start, Update, due Invokes and coroutines, then Camera.onPostRender and a pending scene load);
 * Time, Input, Screen, Application, Debug and PlayerPrefs keep the state that the scripts read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's handle on the loop: it runs frames and sees every live object.
    /// </summary>
    public static class Engine
    {
        internal class Pending
        {
            public MonoBehaviour owner;
            public string message;
            public IEnumerator routine;
            public float due;
        }

        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        private static readonly List<Pending> coroutines = new List<Pending>();
        private static readonly Camera camera = new Camera();

        /// <summary>
        /// Runs a script's call; what it throws is printed, as Unity's console does, and play goes on.
        /// </summary>
        internal static void Call(Action call)
        {
            try
            {
                call();
            }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Console.WriteLine(inner.GetType().Name + ": " + inner.Message);
            }
        }

        /// <summary>
        /// Runs one frame; the host's input, if any, reaches the scripts after Start and before Update,
        /// as Unity's event system delivers it.
        /// </summary>
        public static void Frame(float deltaTime, Action input = null)
        {
            Time.deltaTime = deltaTime;
            Time.smoothDeltaTime = deltaTime;
            Time.time += deltaTime;

            List<Behaviour> running = new List<Behaviour>();
            foreach (GameObject g in objects.ToArray())
            {
                if (!g.activeInHierarchy) continue;
                foreach (Component c in g.components)
                {
                    if (c is MonoBehaviour b && b.enabled) running.Add(b);
                }
            }
            foreach (Behaviour b in running)
            {
                if (b.started || !b) continue;
                b.started = true;
                b.SendMessage("Start");
            }
            if (input != null) Call(input);
            foreach (Behaviour b in running)
            {
                if (b && b.enabled && b.gameObject.activeInHierarchy) b.SendMessage("Update");
            }

            foreach (Pending p in invokes.FindAll(i => i.due <= Time.time))
            {
                invokes.Remove(p);
                if (!p.owner) continue;
                MethodInfo method = p.owner.GetType().GetMethod(p.message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
                Call(() => method.Invoke(p.owner, null));
            }
            foreach (Pending p in coroutines.FindAll(c => c.due <= Time.time))
            {
                coroutines.Remove(p);
                Step(p);
            }

            GL.drawnVertices.Clear();
            if (Camera.onPostRender != null) Call(() => Camera.onPostRender(camera));

            Input.EndFrame();
            SceneManagement.SceneManager.LoadPending();
        }

        /// <summary>
        /// Runs a coroutine to its next yield; it stops when its object is gone or inactive.
        /// </summary>
        internal static void Step(Pending p)
        {
            if (!p.owner || !p.owner.gameObject.activeInHierarchy) return;
            bool more = false;
            Call(() => more = p.routine.MoveNext());
            if (!more) return;
            WaitForSeconds wait = p.routine.Current as WaitForSeconds;
            p.due = Time.time + (wait != null ? wait.seconds : 0.0f);
            coroutines.Add(p);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float smoothDeltaTime { get; internal set; }
        internal static float time;
    }

    public enum KeyCode
    {
        Escape
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Ended
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        private static readonly List<KeyCode> keysDown = new List<KeyCode>();
        private static readonly List<Touch> touches = new List<Touch>();

        public static Vector3 mousePosition { get; private set; }
        public static int touchCount { get { return touches.Count; } }

        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        /// <summary>
        /// The host presses a key for the next frame.
        /// </summary>
        public static void PressKey(KeyCode key) { keysDown.Add(key); }

        /// <summary>
        /// The host puts one finger down, moves or lifts it for the next frame; the mouse follows
        /// it, as on a phone.
        /// </summary>
        public static void SetTouch(float x, float y, TouchPhase phase)
        {
            touches.Clear();
            touches.Add(new Touch { position = new Vector2(x, y), phase = phase });
            mousePosition = new Vector3(x, y);
        }

        internal static void EndFrame()
        {
            keysDown.Clear();
            if (touches.Count > 0 && touches[0].phase == TouchPhase.Ended) touches.Clear();
        }
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }

    public enum RuntimePlatform
    {
        OSXPlayer,
        WindowsPlayer,
        LinuxPlayer,
        WSAPlayerX86,
        WSAPlayerX64,
        WSAPlayerARM
    }

    public static class Application
    {
        /// <summary>
        /// The machine's own; a test may set another.
        /// </summary>
        public static RuntimePlatform platform = OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;

        /// <summary>
        /// Set by Quit: the host ends its loop.
        /// </summary>
        public static bool quitting;

        public static void Quit() { quitting = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    /// <summary>
    /// Keys and values kept in one file, written by Save and read at the first use.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values;
        private static string file = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "SlotMachine", "playerprefs.txt");

        /// <summary>
        /// The file the keys live in; setting it reads them anew from there.
        /// </summary>
        public static string Path
        {
            get { return file; }
            set { file = value; values = null; }
        }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (!File.Exists(file)) return values;
                foreach (string line in File.ReadAllLines(file))
                {
                    string[] parts = line.Split('\t', 3);
                    values[parts[1]] = parts[0] == "i" ? int.Parse(parts[2], CultureInfo.InvariantCulture) : parts[0] == "f" ? float.Parse(parts[2], CultureInfo.InvariantCulture) : (object)parts[2];
                }
                return values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static int GetInt(string key) { return Values.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static float GetFloat(string key) { return Values.TryGetValue(key, out object v) && v is float f ? f : 0.0f; }
        public static string GetString(string key) { return Values.TryGetValue(key, out object v) && v is string s ? s : string.Empty; }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in Values)
            {
                string type = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
                lines.Add(type + "\t" + pair.Key + "\t" + System.Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
            }
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(file)));
            File.WriteAllLines(file, lines);
        }
    }
}
