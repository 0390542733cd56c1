// Stand-in for the Unity engine (UnityEngine): plain .NET replacement so the game's scripts run; not the engine.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    // Simulated time, advanced by PlayerLoop.Step (deltaTime = PlayerLoop.FrameTime * timeScale).
    public static partial class Time
    {
        static float s_Time, s_Delta = 1f / 30f, s_LevelLoad, s_TimeScale = 1f;
        static int s_FrameCount;

        public static float deltaTime => s_Delta;
        public static float time => s_Time;
        public static float timeSinceLevelLoad => s_Time - s_LevelLoad;
        public static int frameCount => s_FrameCount;
        public static float timeScale { get => s_TimeScale; set => s_TimeScale = Math.Max(0f, value); }

        internal static void Advance(float frameTime)
        {
            s_FrameCount++;
            // Each step adds exactly frameTime times timeScale to deltaTime, unlike Unity, where
            // deltaTime is the measured length of the last frame. With a frame time of 1/60 s and
            // timeScale 1, each step adds about 0.0167 s.
            s_Delta = frameTime * s_TimeScale;
            s_Time += s_Delta;
        }
        internal static void MarkLevelLoad() => s_LevelLoad = s_Time;
        internal static void ResetTime()
        {
            s_Time = s_LevelLoad = 0f; s_FrameCount = 0; s_TimeScale = 1f;
            s_Delta = PlayerLoop.FrameTime;
        }
    }

    public static partial class Debug
    {
        // The host plays a release build.
        public static bool isDebugBuild => false;
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogFormat(string format, params object[] args) => Console.WriteLine(string.Format(format, args));
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogWarningFormat(string format, params object[] args) => LogWarning(string.Format(format, args));
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception);
        /// <summary>
        /// DrawRay and DrawLine draw nothing here, while Unity draws the ray or line in the
        /// editor's Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    public static partial class Application
    {
        static string s_Persistent, s_Streaming;

        public static bool isPlaying => true;
        public static string version { get; set; } = "1.0";
        public static string identifier { get; set; } = "com.example.game";
        [Obsolete("bundleIdentifier is deprecated. Use identifier instead")]
        public static string bundleIdentifier => identifier;

        // Hosts/tests may point these elsewhere; persistentDataPath defaults to a folder under the temp dir.
        public static string persistentDataPath
        {
            get
            {
                var p = s_Persistent ?? Path.Combine(Path.GetTempPath(), "unity-standin", "persistent");
                Directory.CreateDirectory(p);
                return p;
            }
            set => s_Persistent = value;
        }
        public static string streamingAssetsPath
        {
            get => s_Streaming ?? Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
            set => s_Streaming = value;
        }
    }

    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

    // Width, height and orientation are settable so a host can play the device (orientation: Screen.cs).
    public static partial class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static bool autorotateToPortrait { get; set; } = true;
        public static bool autorotateToPortraitUpsideDown { get; set; } = true;
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;
    }

    /// <summary>
    /// Only some of Unity's KeyCode members exist here, and the ones present carry Unity's numeric
    /// values.
    /// </summary>
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
        RightCommand = 309, LeftCommand = 310,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325,
    }

    public static partial class Input
    {
        static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        static readonly Dictionary<KeyCode, int> s_DownFrame = new Dictionary<KeyCode, int>(); // the frame that sees the press
        public static bool GetKey(KeyCode key) => s_Held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => s_DownFrame.TryGetValue(key, out var frame) && frame == Time.frameCount;
        // Stand-in only: hosts/tests press and release keys; a press is down in the next frame.
        public static void SetKey(KeyCode key, bool down) { if (!down) s_Held.Remove(key); else if (s_Held.Add(key)) s_DownFrame[key] = Time.frameCount + 1; }
        internal static void ResetKeys() { s_Held.Clear(); s_DownFrame.Clear(); }
    }

    public static partial class SystemInfo
    {
        public static string deviceModel { get; set; } = "Stand-in device"; // settable so a host can play the device
        public static string operatingSystem => Environment.OSVersion.ToString();
    }
}
