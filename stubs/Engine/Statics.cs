// Stand-in for the Unity engine (UnityEngine): Time, Input, Touch, Screen, Application, Random, Debug, Handheld (which prints each vibration).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        private static int frames;

        public static int frameCount { get { return frames; } }
        internal static bool inFixedUpdate;
        private static float scaledDelta;
        private static float unscaledDelta;
        private static float fixedDelta = 0.02f;
        private static float scale = 1f;

        public static float time { get { return (float)now; } }

        // Inside FixedUpdate the engine answers the fixed step.
        public static float deltaTime { get { return inFixedUpdate ? fixedDelta : scaledDelta; } }

        public static float unscaledDeltaTime { get { return unscaledDelta; } }

        public static float fixedDeltaTime
        {
            get { return fixedDelta; }
            set { fixedDelta = value; }
        }

        public static float timeScale
        {
            get { return scale; }
            set { scale = value < 0f ? 0f : value; }
        }

        internal static void BeginFrame(float dt)
        {
            frames++;
            unscaledDelta = dt;
            scaledDelta = dt * scale;
            now += scaledDelta;
        }

        internal static void Reset()
        {
            now = 0;
            frames = 0;
            inFixedUpdate = false;
            scaledDelta = 0f;
            unscaledDelta = 0f;
            fixedDelta = 0.02f;
            scale = 1f;
        }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        private static Touch[] currentTouches = new Touch[0];
        private static readonly HashSet<int> buttons = new HashSet<int>();
        private static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

        public static Vector3 acceleration { get; set; }
        public static Vector3 mousePosition { get; set; }

        public static Touch[] touches
        {
            get { return (Touch[])currentTouches.Clone(); }
            set { currentTouches = value == null ? new Touch[0] : (Touch[])value.Clone(); }
        }

        public static int touchCount { get { return currentTouches.Length; } }

        public static bool GetMouseButton(int button)
        {
            return buttons.Contains(button);
        }

        public static void SetMouseButton(int button, bool down)
        {
            if (down)
            {
                buttons.Add(button);
            }
            else
            {
                buttons.Remove(button);
            }
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return keysUp.Contains(key);
        }

        // The key counts as released until the end of the next frame.
        public static void SetKeyUp(KeyCode key)
        {
            keysUp.Add(key);
        }

        internal static void EndFrame()
        {
            keysUp.Clear();
        }

        internal static void Reset()
        {
            currentTouches = new Touch[0];
            buttons.Clear();
            keysUp.Clear();
            acceleration = Vector3.zero;
            mousePosition = Vector3.zero;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is a fixed, writable field here, 480 by 800 until changed, while Unity
        /// reports the real display through read-only properties.
        /// </summary>
        public static int width = 480;
        public static int height = 800;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Application
    {
        /// <summary>
        /// The data path starts as the process's current directory and can be reassigned, while
        /// Unity's dataPath is read-only.
        /// </summary>
        private static string data = System.IO.Directory.GetCurrentDirectory();

        public static string dataPath
        {
            get { return data; }
            set { data = value; }
        }

        // Levels load at once here, so none is ever still loading.
        public static bool isLoadingLevel { get { return false; } }

        public static void Quit()
        {
            Host.QuitRequested = true;
        }

        public static void LoadLevelAdditive(int index)
        {
            Scene.RunLevel(index);
        }
    }

    public static class Random
    {
        /// <summary>
        /// The generator starts from a fixed seed of 0, so runs repeat the same numbers until
        /// InitState is called, while Unity seeds differently on each run.
        /// </summary>
        private static System.Random rng = new System.Random(0);

        public static void InitState(int seed)
        {
            rng = new System.Random(seed);
        }

        // The top is excluded.
        public static int Range(int min, int max)
        {
            return max <= min ? min : rng.Next(min, max);
        }

        // Both ends can come out.
        public static float Range(float min, float max)
        {
            float t = rng.Next(0, (1 << 24) + 1) / (float)(1 << 24);
            return min + (max - min) * t;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message == null ? "Null" : message.ToString());
        }
    }

    public static class Handheld
    {
        public static int vibrations;

        public static void Vibrate()
        {
            vibrations++;
            Console.Out.WriteLine("vibrate");
        }
    }
}
