/*
 * Stand-in for the Unity engine, not the engine itself: its value types and small services (maths,
 * chance, time, the log, the screen, saved preferences), with only the members that are called.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2 (float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3 (Vector2 v)
        {
            return new Vector3 (v.x, v.y, 0);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public static readonly Vector3 zero = new Vector3 (0, 0, 0);

        public Vector3 (float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator + (Vector3 a, Vector3 b)
        {
            return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator - (Vector3 a, Vector3 b)
        {
            return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator * (Vector3 a, float k)
        {
            return new Vector3 (a.x * k, a.y * k, a.z * k);
        }
    }

    public struct Quaternion
    {
        public static readonly Quaternion identity = new Quaternion (); // rotations are not modelled
    }

    public struct Color
    {
        public float r, g, b, a;

        public static readonly Color white = new Color (1, 1, 1, 1);
        public static readonly Color yellow = new Color (1, 0.92f, 0.016f, 1);

        public Color (float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect (float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public bool Contains (Vector2 point)
        {
            return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
        }

        public override string ToString ()
        {
            return string.Format (CultureInfo.InvariantCulture, "({0:0},{1:0} {2:0}x{3:0})", x, y, width, height);
        }
    }

    /// <summary>
    /// Only translation and scale, which is what GUI.matrix is given.
    /// </summary>
    public struct Matrix4x4
    {
        private Vector3 move, scale;

        public static Matrix4x4 TRS (Vector3 position, Quaternion rotation, Vector3 scale)
        {
            return new Matrix4x4 { move = position, scale = scale };
        }

        internal Rect Apply (Rect r)
        {
            return new Rect (move.x + r.x * scale.x, move.y + r.y * scale.y, r.width * scale.x, r.height * scale.y);
        }
    }

    public static class Mathf
    {
        public const float Rad2Deg = 180f / (float)Math.PI; // degrees in a radian

        public static float Abs (float f)
        {
            return Math.Abs (f);
        }

        public static float Atan (float f)
        {
            return (float)Math.Atan (f);
        }

        public static int CeilToInt (float f)
        {
            return (int)Math.Ceiling (f);
        }

        public static float InverseLerp (float a, float b, float value)
        {
            return a == b ? 0f : Math.Clamp ((value - a) / (b - a), 0f, 1f);
        }
    }

    public static class Random
    {
        private static System.Random source = new System.Random ();

        /// <summary>
        /// Setting it restarts the same sequence of numbers.
        /// </summary>
        public static int seed
        {
            set { source = new System.Random (value); }
        }

        public static int Range (int min, int max) // max excluded
        {
            return max <= min ? min : source.Next (min, max);
        }

        public static float Range (float min, float max) // max included
        {
            return min + (float)source.Next (0, int.MaxValue) / (int.MaxValue - 1) * (max - min);
        }
    }

    public static class Time
    {
        internal static float now; // seconds since the host started
        internal static float levelStart; // when the last level was loaded

        /// <summary>
        /// Every frame lasts exactly 1/60 s in this stub, whereas Unity's deltaTime is the measured
        /// length of the last frame.
        /// </summary>
        public static float deltaTime { get { return 1f / 60f; } } // one frame

        public static float timeSinceLevelLoad { get { return now - levelStart; } }
    }

    public static class Debug
    {
        public static void Log (object message)
        {
            // Lines go to Host's log, which the tests read, rather than to Unity's console.
            Host.log.Add (Convert.ToString (message, CultureInfo.InvariantCulture));
        }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 720x1280 screen in this stub, whereas Unity reports the size of the real display
        /// or window.
        /// </summary>
        public static int width { get { return 720; } }

        public static int height { get { return 1280; } }
    }

    /// <summary>
    /// Kept as key=value lines in a text file beside the program, so they survive a restart.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly string file = Path.Combine (AppContext.BaseDirectory, "PlayerPrefs.txt");
        private static Dictionary<string, string> values;

        private static Dictionary<string, string> Values ()
        {
            if (values == null)
            {
                values = File.Exists (file)
                    ? File.ReadAllLines (file).Select (line => line.Split ('=', 2)).ToDictionary (pair => pair[0], pair => pair[1])
                    : new Dictionary<string, string> ();
            }
            return values;
        }

        private static void Set (string key, IFormattable value)
        {
            Values ()[key] = value.ToString (null, CultureInfo.InvariantCulture);
            File.WriteAllLines (file, values.Select (pair => pair.Key + "=" + pair.Value));
        }

        public static int GetInt (string key)
        {
            string text;
            int value;
            return Values ().TryGetValue (key, out text) && int.TryParse (text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        public static float GetFloat (string key)
        {
            string text;
            float value;
            return Values ().TryGetValue (key, out text) && float.TryParse (text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0f;
        }

        public static void SetInt (string key, int value)
        {
            Set (key, value);
        }

        public static void SetFloat (string key, float value)
        {
            Set (key, value);
        }

        public static void DeleteAll ()
        {
            Values ().Clear ();
            File.Delete (file);
        }
    }

    public static class WWW
    {
        public static string EscapeURL (string s)
        {
            return System.Net.WebUtility.UrlEncode (s);
        }
    }
}
