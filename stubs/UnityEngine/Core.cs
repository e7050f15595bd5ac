// Stand-in for the Unity engine: its value types and small services (vectors, Rect, Mathf, Debug and the log
// event, Application, Screen, mouse Input, the main Camera, Sprite, Animator, AnimationCurve, Canvas).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        /// <summary>
        /// Components print unrounded here and in Vector3, whereas Unity's ToString rounds them to
        /// a fixed number of decimals.
        /// </summary>
        public override string ToString() => "(" + x + ", " + y + ")";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
    }

    public static class Mathf
    {
        public static int Min(int a, int b) => Math.Min(a, b);
        public static float Min(float a, float b) => Math.Min(a, b);
        public static float Max(float a, float b) => Math.Max(a, b);
        public static int Abs(int value) => Math.Abs(value);
        public static float Abs(float value) => Math.Abs(value);
        public static int RoundToInt(float value) => (int)Math.Round(value);
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        public static void Log(object message) => write(message, LogType.Log);
        public static void LogError(object message) => write(message, LogType.Error);
        public static void LogException(Exception exception) => write(exception, LogType.Exception);

        static void write(object message, LogType type)
        {
            string text = message?.ToString() ?? "Null";
            (type == LogType.Log ? Console.Out : Console.Error).WriteLine(text);
            Application.log(text, type);
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        /// <summary>
        /// stackTrace is always empty here, whereas Unity passes the trace of the logging call.
        /// </summary>
        internal static void log(string text, LogType type) => logMessageReceived?.Invoke(text, string.Empty, type);

        // There is no browser: the address it would open is printed.
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }

    // A phone screen in portrait.
    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
        public static float dpi => 480;
    }

    // The mouse, as the host presses and releases it; a press or release counts for the frame that follows.
    public static class Input
    {
        static bool down, up;
        public static Vector3 mousePosition { get; private set; }
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;

        internal static void press(Vector3 position)
        {
            mousePosition = position;
            down = true;
        }

        internal static void release(Vector3 position)
        {
            mousePosition = position;
            up = true;
        }

        internal static void endFrame() => down = up = false;
    }

    // An orthographic camera at the origin with one world unit to a screen pixel.
    public class Camera
    {
        public static Camera main { get; } = new Camera();
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class Sprite : Object { }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        /// <summary>
        /// Any name is stored here, whereas Unity's Animator sets only the parameters its
        /// controller defines and warns on others.
        /// </summary>
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    // Straight lines between its keys.
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public float Evaluate(float time)
        {
            for (int i = 1; i < keys.Length; i++)
                if (time < keys[i].time)
                    return time <= keys[i - 1].time ? keys[i - 1].value
                        : keys[i - 1].value + (keys[i].value - keys[i - 1].value) * (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time);
            return keys.Length == 0 ? 0 : keys[keys.Length - 1].value;
        }
    }

    public class Canvas : Component
    {
        public int sortingOrder;
    }
}
