// A stand-in for Unity's player loop, scenes, time, input and console, not Unity: only what src/ and the
// example host call, plus the host's own setters for input, scenes and frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// The frame loop: one frame is 0.02 s. Prints a trace line for what a renderer would show.
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool building;
        internal static int frame;
        internal static object pendingScene;
        /// <summary>
        /// Invokes and coroutine steps, each with the time it is due.
        /// </summary>
        internal static readonly List<(Action run, float at)> due = new List<(Action, float)>();
        static readonly Dictionary<string, (int index, Action build)> scenes = new Dictionary<string, (int, Action)>();

        public static void AddScene(string name, int buildIndex, Action build)
        {
            scenes[name] = (buildIndex, build);
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            frame++;
            // Here FixedUpdate runs exactly once before each Update and every frame lasts 0.02 s,
            // while Unity's frames vary and may run FixedUpdate zero or several times.
            Each("FixedUpdate");
            Physics.Step();
            Each("Update");
            float now = Time.time + 0.001f;
            var ready = due.FindAll(d => d.at <= now);
            due.RemoveAll(d => d.at <= now);
            ready.ForEach(d => d.run());
            Input.EndFrame();
            if (pendingScene != null)
            {
                LoadPending();
            }
        }

        /// <summary>
        /// Drops the old scene, builds the pending one and wakes its active objects in the order they were made.
        /// </summary>
        public static void LoadPending()
        {
            var scene = scenes.First(s => s.Key.Equals(pendingScene) || s.Value.index.Equals(pendingScene));
            pendingScene = null;
            objects.Clear();
            due.Clear();
            Physics.touching.Clear();
            SceneManager.active = new Scene(scene.Key, scene.Value.index);
            building = true;
            scene.Value.build();
            building = false;
            Log("scene loaded: " + scene.Key);
            for (int i = 0; i < objects.Count; i++)
            {
                objects[i].Wake();
            }
        }

        static void Each(string message)
        {
            foreach (GameObject o in objects.ToArray())
            {
                foreach (Component c in o.components.ToArray())
                {
                    if (c is MonoBehaviour b && b.enabled && o.activeSelf)
                    {
                        if (!b.started)
                        {
                            b.started = true;
                            b.Send("Start");
                        }
                        b.Send(message);
                    }
                }
            }
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            Call(owner.GetType().Name + " coroutine", () =>
            {
                if (routine.MoveNext())
                {
                    // A step that yields anything but WaitForSeconds is due at the current time. A
                    // coroutine started in Start or Update therefore has that step run later in
                    // the same frame, while Unity resumes it after the next frame's Update.
                    due.Add((() => Resume(owner, routine), Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
                }
            });
        }

        /// <summary>
        /// Prints what a script throws, as Unity's console would, and goes on.
        /// </summary>
        internal static void Call(string where, Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Exception cause = e is TargetInvocationException { InnerException: not null } ? e.InnerException : e;
                Log("exception in " + where + ": " + cause.GetType().Name + ": " + cause.Message);
            }
        }

        internal static void Log(string line)
        {
            Console.WriteLine(FormattableString.Invariant($"{Time.time:0.00} {line}"));
        }
    }

    public static class Time
    {
        public static float deltaTime => 0.02f;

        internal static float time => Engine.frame * 0.02f;
    }

    public enum KeyCode
    {
        Space,
        UpArrow,
        DownArrow,
        R
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary
    }

    public struct Touch
    {
        public Vector3 position;
        public TouchPhase phase;
    }

    /// <summary>
    /// Input that the host sets; the one-frame flags clear at the end of each frame.
    /// </summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static bool mouseHeld, mouseDown, mouseUp;
        static Touch[] touches = new Touch[0];

        public static Vector3 mousePosition { get; set; }

        public static int touchCount => touches.Length;

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        /// <summary>
        /// The button number is ignored, so every button reads as the one the host sets; Unity
        /// keeps buttons 0, 1 and 2 apart.
        /// </summary>
        public static bool GetMouseButton(int button) => mouseHeld;

        public static bool GetMouseButtonDown(int button) => mouseDown;

        public static bool GetMouseButtonUp(int button) => mouseUp;

        public static Touch GetTouch(int index) => touches[index];

        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed ? held.Add(key) : held.Remove(key))
            {
                (pressed ? down : up).Add(key);
            }
        }

        public static void SetMouseButton(bool pressed)
        {
            if (mouseHeld != pressed)
            {
                mouseHeld = pressed;
                mouseDown |= pressed;
                mouseUp |= !pressed;
            }
        }

        /// <summary>
        /// A finger at that screen point, or none.
        /// </summary>
        public static void SetTouch(Vector3? position)
        {
            TouchPhase phase = touches.Length == 0 ? TouchPhase.Began : TouchPhase.Moved;
            touches = position == null ? new Touch[0] : new[] { new Touch { position = position.Value, phase = phase } };
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            mouseDown = mouseUp = false;
            if (touches.Length > 0)
            {
                touches[0].phase = TouchPhase.Stationary;
            }
        }
    }

    public static class Screen
    {
        public static int width => 1920;

        public static int height => 1080;
    }

    public static class Application
    {
        /// <summary>
        /// Set by Quit; tells the host to stop.
        /// </summary>
        public static bool quitRequested;

        public static void Quit()
        {
            // This only sets a flag and prints a log line, while Unity's Quit closes a built
            // player.
            quitRequested = true;
            Engine.Log("Application.Quit");
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Log("Debug.Log: " + message);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name, int buildIndex)
        {
            this.name = name;
            this.buildIndex = buildIndex;
        }

        public string name { get; }

        public int buildIndex { get; }
    }

    /// <summary>
    /// A load takes effect at the end of the current frame.
    /// </summary>
    public static class SceneManager
    {
        internal static Scene active;

        public static void LoadScene(string sceneName)
        {
            Engine.pendingScene = sceneName;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.pendingScene = sceneBuildIndex;
        }

        public static Scene GetActiveScene()
        {
            return active;
        }
    }
}
