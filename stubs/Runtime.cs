// Stand-in for the Unity engine: time, input, screen, platform, saved settings, camera and the
// placeholder art (no rendering: renderers and particle systems only hold their state).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Fixed at 0.02 s and read-only; in Unity 0.02 is only the default and can be set.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
    }

    // The host sets the state; a button's down and up last one frame.
    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<string> down = new HashSet<string>(), up = new HashSet<string>();
        internal static readonly List<Touch> fingers = new List<Touch>();

        /// <summary>
        /// An axis the host never set reads 0 here, while Unity throws for an axis not in its input
        /// settings.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
        public static bool GetButtonUp(string buttonName) => up.Contains(buttonName);
        public static bool GetMouseButtonDown(int button) => down.Contains("mouse " + button);
        public static bool GetMouseButtonUp(int button) => up.Contains("mouse " + button);
        public static Vector2 mouseScrollDelta { get; internal set; }
        public static int touchCount => fingers.Count;
        public static Touch[] touches => fingers.ToArray();

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            mouseScrollDelta = new Vector2(0, 0);
        }
    }

    public static class Screen
    {
        public static int width => 1280;
        public static int height => 720;
    }

    public enum RuntimePlatform
    {
        OSXEditor, OSXPlayer, WindowsPlayer, OSXWebPlayer, OSXDashboardPlayer, WindowsWebPlayer, WindowsEditor, Android
    }

    public static class Application
    {
        // Set by the host: the device the game runs on.
        public static RuntimePlatform platform { get; set; }
    }

    // Kept in a plain text file, one "key=value" a line, at the path in UNITY_PREFS.
    public static class PlayerPrefs
    {
        static string path;
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values()
        {
            string p = Environment.GetEnvironmentVariable("UNITY_PREFS")
                ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "unity-prefs.txt");
            if (p != path)
            {
                path = p;
                values = File.Exists(p) ? File.ReadAllLines(p).Select(l => l.Split('=')).ToDictionary(kv => kv[0], kv => int.Parse(kv[1])) : new Dictionary<string, int>();
            }
            return values;
        }

        public static int GetInt(string key) => Values().TryGetValue(key, out int v) ? v : 0;

        public static void SetInt(string key, int value)
        {
            Values()[key] = value;
            // Each set rewrites the file at once; Unity keeps changes until PlayerPrefs.Save or
            // quit.
            File.WriteAllLines(path, values.Select(kv => kv.Key + "=" + kv.Value));
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Takes the first enabled camera whatever its tag, while Unity's main camera is the first
        /// enabled one tagged MainCamera.
        /// </summary>
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled);

        // A 60 degree vertical field of view.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = transform.InverseTransformPoint(position);
            float f = Screen.height / 2f / (float)Math.Tan(Math.PI / 6);
            return new Vector3(Screen.width / 2f + v.x / v.z * f, Screen.height / 2f + v.y / v.z * f, v.z);
        }
    }

    public class Material
    {
        public Color color = new Color(1, 1, 1, 1);
        internal MeshRenderer owner;
    }

    public class MeshRenderer : Component
    {
        Material shared = new Material();

        // A copy per renderer, made on first use.
        public Material material
        {
            get
            {
                if (shared.owner != this) shared = new Material { color = shared.color, owner = this };
                return shared;
            }
        }
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
    }
}
