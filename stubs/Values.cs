// Stand-in for the Unity engine's value types and static services (not Unity's code): vectors,
// colours, Mathf, Random, Time (a fixed 0.02 s frame), Input (a table of named values that the
// host sets), Debug (prints) and Application.OpenURL (prints the address, opens nothing).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Max(min, Math.Min(max, value));
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed) => random = new System.Random(seed);

        /// <summary>
        /// max is excluded; Range(n, n) gives n.
        /// </summary>
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
    }

    public static class Time
    {
        public static float deltaTime => 0.02f;
        public static float time => Engine.frame * deltaTime;
    }

    public static class Input
    {
        internal static Dictionary<string, float> now = new Dictionary<string, float>();
        internal static Dictionary<string, float> before = new Dictionary<string, float>();

        /// <summary>
        /// Set by the host: the value of an axis, button or key (0 is released) from this frame on.
        /// </summary>
        public static void Set(string name, float value) => now[name] = value;

        public static float GetAxisRaw(string axisName) => now.GetValueOrDefault(axisName);

        public static bool GetButton(string buttonName) => GetAxisRaw(buttonName) != 0;

        /// <summary>
        /// True only on the frame the value became non-zero.
        /// </summary>
        public static bool GetButtonDown(string buttonName) => GetButton(buttonName) && before.GetValueOrDefault(buttonName) == 0;

        public static bool GetKeyDown(string name) => GetButtonDown(name);
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.WriteLine(message);

        public static void Break() { }
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }
}
