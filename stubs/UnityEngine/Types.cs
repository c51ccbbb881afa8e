// Stand-in for the Unity engine (UnityEngine): the value types and static services that src calls
// (Vector2/3, Color, Mathf, Random, Time, Debug, Screen, Application, Input, Resources).
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0f);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }

        public override string ToString()
        {
            // This uses default float formatting, whereas Unity prints a fixed number of decimals.
            return "(" + x + ", " + y + ")";
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up
        {
            get { return new Vector3(0f, 1f, 0f); }
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public override string ToString()
        {
            return "(" + x + ", " + y + ", " + z + ")";
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b) : this(r, g, b, 1f)
        {
        }

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red { get { return new Color(1f, 0f, 0f); } }
        public static Color white { get { return new Color(1f, 1f, 1f); } }
        public static Color green { get { return new Color(0f, 1f, 0f); } }
        public static Color yellow { get { return new Color(1f, 0.92156863f, 0.015686275f); } }
        public static Color black { get { return new Color(0f, 0f, 0f); } }
        public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f); } }
        public static Color gray { get { return grey; } }
        public static Color cyan { get { return new Color(0f, 1f, 1f); } }
        public static Color blue { get { return new Color(0f, 0f, 1f); } }

        public override string ToString()
        {
            return "RGBA(" + r.ToString("0.000") + ", " + g.ToString("0.000") + ", " + b.ToString("0.000") + ", " + a.ToString("0.000") + ")";
        }
    }

    public static class Mathf
    {
        public static float Pow(float f, float p)
        {
            return (float)Math.Pow(f, p);
        }
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        // The upper bound is excluded for ints, as in Unity.
        public static int Range(int min, int max)
        {
            return max <= min ? min : generator.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + (float)generator.NextDouble() * (max - min);
        }
    }

    public static class Time
    {
        public static float deltaTime
        {
            get { return Engine.DeltaTime; }
        }

        public static float unscaledDeltaTime
        {
            get { return Engine.UnscaledDeltaTime; }
        }

        public static float time
        {
            get { return Engine.GameTime; }
        }

        public static float realtimeSinceStartup
        {
            get { return Engine.RealTime; }
        }

        public static float timeScale
        {
            get { return Engine.TimeScale; }
            set { Engine.TimeScale = value; }
        }
    }

    public static class Debug
    {
        internal static string last;

        // A line equal to the one just before is not printed again: the game logs some lines every
        // frame (the map's ad counter, GuangGaoCiShu.Load, twice a frame).
        public static void Log(object message)
        {
            string line = message == null ? "" : message.ToString();
            if (line == last) return;
            last = line;
            Console.WriteLine(line);
        }
    }

    public static class Screen
    {
        public static int width
        {
            // The size is fixed at 720 by 1280, while Unity reports the real screen.
            // Input.mousePosition starts at its centre, (360, 640).
            get { return 720; }
        }

        public static int height
        {
            get { return 1280; }
        }

        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static NetworkReachability internetReachability
        {
            // This stub always returns LAN, unlike Unity, which reports the device's actual
            // connection.
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        public static void LoadLevel(string name)
        {
            Engine.LoadScene(name);
        }

        public static void OpenURL(string url)
        {
            // This only logs the address, where Unity opens it.
            Debug.Log("OpenURL: " + url);
        }

        public static void Quit()
        {
            Engine.QuitRequested = true;
        }
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    // The mouse button and keys come from the host's commands and hold for one frame.
    public static class Input
    {
        private static readonly HashSet<string> next = new HashSet<string>();
        private static readonly HashSet<string> now = new HashSet<string>();

        public static Vector3 mousePosition = new Vector3(360f, 640f, 0f);

        public static void Press(string what)
        {
            next.Add(what);
        }

        internal static void BeginFrame()
        {
            now.Clear();
            now.UnionWith(next);
            next.Clear();
        }

        internal static void EndFrame()
        {
            now.Clear();
        }

        internal static void Clear()
        {
            next.Clear();
            now.Clear();
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return now.Contains("key " + key.ToString().ToLowerInvariant());
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && now.Contains("mouse down");
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && now.Contains("mouse up");
        }
    }

    // Missing art is a blank placeholder named after its path.
    public static class Resources
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            if (!loaded.TryGetValue(typeof(T).Name + ":" + path, out Object o))
            {
                o = Engine.Asset(typeof(T), path);
                loaded[typeof(T).Name + ":" + path] = o;
            }
            return (T)o;
        }
    }

    public static class RectTransformUtility
    {
        /// <summary>
        /// The camera is ignored and the result is always true, unlike Unity, which projects
        /// through the camera and can return false. The local point is measured from the screen
        /// centre, minus the rect's position.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 p = rect.position;
            localPoint = new Vector2(screenPoint.x - Screen.width / 2f - p.x, screenPoint.y - Screen.height / 2f - p.y);
            return true;
        }
    }
}
