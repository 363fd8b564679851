// Stand-in for the engine's (Unity's) static services: time, input, saved prefs, screen, quality, render
// settings, cursor, log, GUI, application, and the script attributes. Plain values; nothing renders.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public static class Time
    {
        internal static double timeValue, fixedTimeValue;
        internal static float deltaTimeValue;

        public static float deltaTime => deltaTimeValue;
        public static float time => (float)timeValue;
        public static float fixedTime => (float)fixedTimeValue;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;

        internal static void Reset()
        {
            timeValue = fixedTimeValue = 0;
            deltaTimeValue = 0;
            fixedDeltaTime = 0.02f;
            timeScale = 1f;
        }
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift, RightShift, LeftControl, RightControl,
        Mouse0, Mouse1, Mouse2
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> pressNext = new HashSet<KeyCode>(), holdNext = new HashSet<KeyCode>(), releaseNext = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> tapped = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }

        internal static void BeginFrame()
        {
            down.Clear();
            up.Clear();
            foreach (KeyCode k in releaseNext) if (held.Remove(k)) up.Add(k);
            releaseNext.Clear();
            foreach (KeyCode k in holdNext) if (held.Add(k)) down.Add(k);
            holdNext.Clear();
            foreach (KeyCode k in pressNext) { if (held.Add(k)) down.Add(k); tapped.Add(k); }
            pressNext.Clear();
        }

        // A key pressed for one frame is let go in the next.
        internal static void EndFrame()
        {
            foreach (KeyCode k in tapped) releaseNext.Add(k);
            tapped.Clear();
        }

        internal static void Reset()
        {
            held.Clear(); down.Clear(); up.Clear(); pressNext.Clear(); holdNext.Clear(); releaseNext.Clear(); tapped.Clear();
            mousePosition = Vector3.zero;
        }

        static KeyCode Parse(string name)
        {
            switch (name.ToLowerInvariant())
            {
                case "space": return KeyCode.Space;
                case "escape": return KeyCode.Escape;
                case "return": case "enter": return KeyCode.Return;
                case "tab": return KeyCode.Tab;
                case "backspace": return KeyCode.Backspace;
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
                case "left shift": return KeyCode.LeftShift;
                case "right shift": return KeyCode.RightShift;
                case "left ctrl": return KeyCode.LeftControl;
                case "right ctrl": return KeyCode.RightControl;
                case "mouse 0": return KeyCode.Mouse0;
                case "mouse 1": return KeyCode.Mouse1;
                case "mouse 2": return KeyCode.Mouse2;
            }
            if (name.Length == 1 && char.IsDigit(name[0])) return KeyCode.Alpha0 + (name[0] - '0');
            if (Enum.TryParse(name, true, out KeyCode k) && name.Length == 1) return k;
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetKey(string name) => GetKey(Parse(name));
        public static bool GetKeyDown(string name) => GetKeyDown(Parse(name));
        public static bool GetKeyUp(string name) => GetKeyUp(Parse(name));
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static bool HasKey(string key) => ints.ContainsKey(key);
        /// <summary>
        /// Does nothing here; in Unity, Save writes the prefs to disk.
        /// </summary>
        public static void Save() { }
        public static void DeleteAll() { ints.Clear(); }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; set; } = true;

        /// <summary>
        /// The new size shows at once here; Unity applies a resolution change only after the
        /// current frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }

        internal static void Reset() => SetResolution(1920, 1080, true);
    }

    public enum ShadowQuality { Disable, HardOnly, All }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
        public static ShadowQuality shadows { get; set; } = ShadowQuality.All;
        public static int level { get; private set; }

        public static void SetQualityLevel(int index) => SetQualityLevel(index, true);
        // Each of the project's quality levels carries vsync on and all shadows, and choosing one loads them.
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; vSyncCount = 1; shadows = ShadowQuality.All; }

        internal static void Reset() => SetQualityLevel(0, true);
    }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static Color fogColor { get; set; } = Color.gray;
        public static float fogDensity { get; set; } = 0.01f;
        public static float ambientIntensity { get; set; } = 1f;

        internal static void Reset() { fog = false; fogColor = Color.gray; fogDensity = 0.01f; ambientIntensity = 1f; }
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
    }

    public static class Debug
    {
        public static readonly List<string> lines = new List<string>();

        public static void Log(object message)
        {
            string line = Convert.ToString(message, CultureInfo.InvariantCulture);
            lines.Add(line);
            if (Host.echoLog) Console.WriteLine(line);
        }
    }

    public static class GUI
    {
        /// <summary>
        /// Draws nothing in this stub; Unity draws the label when called during OnGUI.
        /// </summary>
        public static void Label(Rect position, string text) { }
    }

    public static class Application
    {
        public static readonly List<string> openedURLs = new List<string>();

        [Obsolete("the old loading flag: false, scenes load at the end of a frame")]
        public static bool isLoadingLevel => false;

        /// <summary>
        /// Only records the URL here; Unity opens it in the system's browser.
        /// </summary>
        public static void OpenURL(string url) => openedURLs.Add(url);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public abstract class PropertyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : PropertyAttribute
    {
        public readonly float min, max;
        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DefaultExecutionOrder : Attribute
    {
        public int order { get; }
        public DefaultExecutionOrder(int order) { this.order = order; }
    }
}
