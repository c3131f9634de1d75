// Stand-in for the Unity engine's value types and host settings: vectors, Mathf, Random, Time, Screen, Input, Application and PlayerPrefs.
using System;
using System.Collections.Generic;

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

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Bounds
    {
        public Vector3 extents;
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max)
        {
            return Math.Max(min, Math.Min(max, value));
        }

        public static float Clamp01(float value)
        {
            return Clamp(value, 0, 1);
        }

        public static float Ceil(float f)
        {
            return (float)Math.Ceiling(f);
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static float Range(float min, float max)
        {
            return min + (float)random.NextDouble() * (max - min);
        }

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
    }

    public static class Screen
    {
        public static int width = 960;
        public static int height = 540;
    }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        /// <summary>
        /// A writable field here, so callers can steer the pointer; Unity's Input.mousePosition is
        /// read-only.
        /// </summary>
        public static Vector3 mousePosition;
        public static List<Touch> touches = new List<Touch>();
        public static int touchCount => touches.Count;

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }
    }

    public static class Application
    {
        public static bool isEditor = true;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory only and lost when the process ends, unlike Unity's PlayerPrefs, which
        /// are saved between runs.
        /// </summary>
        static Dictionary<string, float> values = new Dictionary<string, float>();

        public static float GetFloat(string key)
        {
            return values.TryGetValue(key, out var value) ? value : 0;
        }

        public static void SetFloat(string key, float value)
        {
            values[key] = value;
        }
    }
}
