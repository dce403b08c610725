// Stand-in for Unity's Input, Application, Debug, Screen, SystemInfo, Camera and SceneManager.
// Not Unity: input is what the host's commands set; the screen is a fixed 1920x1080; scenes are those the host registers.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum KeyCode
    {
        None,
        Space,
        B,
        E,
        L,
        Q
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static bool mouse_down;
        static bool mouse_pressed_this_frame;
        public static float horizontal;
        public static float vertical;
        public static Vector3 mousePosition;

        // ---- the host's side ----
        /// <summary>A key pressed this frame (GetKeyDown true until the frame ends).</summary>
        public static void press(KeyCode key) { pressed.Add(key); }
        public static void set_axes(float h, float v) { horizontal = h; vertical = v; }
        public static void set_mouse(float x, float y, bool down)
        {
            mousePosition = new Vector3(x, y, 0);
            if (down && !mouse_down) mouse_pressed_this_frame = true;
            mouse_down = down;
        }
        internal static void end_frame() { pressed.Clear(); mouse_pressed_this_frame = false; }
        internal static void reset() { pressed.Clear(); mouse_down = false; mouse_pressed_this_frame = false; horizontal = 0; vertical = 0; mousePosition = Vector3.zero; }

        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        /// <summary>
        /// An axis name other than Horizontal or Vertical reads 0 in this stub, unlike Unity, which
        /// throws for an axis that is not set up.
        /// </summary>
        public static float GetAxisRaw(string axis) => axis == "Horizontal" ? Math.Sign(horizontal) : axis == "Vertical" ? Math.Sign(vertical) : 0f;
        /// <summary>
        /// Only the left button (0) is tracked; any other button reads false in this stub, while
        /// Unity reports the right and middle buttons too.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && mouse_down;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouse_pressed_this_frame;
    }

    public enum RuntimePlatform
    {
        WindowsEditor,
        WindowsPlayer,
        OSXPlayer,
        Android
    }

    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stack_trace, LogType type);
        public static event LogCallback logMessageReceived;
        public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
        public static bool runInBackground;
        /// <summary>GAME_DATA_DIR if set, else game_data_root under the current folder.</summary>
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Directory.GetCurrentDirectory(), "game_data_root");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
        public static void Quit() { Engine.quit_requested = true; }
        internal static void log(string text, LogType type)
        {
            Engine.output(text);
            // The stack trace handed to listeners is always empty in this stub, while Unity fills
            // it in.
            logMessageReceived?.Invoke(text, "", type);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Application.log(message?.ToString() ?? "Null", LogType.Log);
        public static void LogWarning(object message) => Application.log(message?.ToString() ?? "Null", LogType.Warning);
        public static void LogError(object message) => Application.log(message?.ToString() ?? "Null", LogType.Error);
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class SystemInfo
    {
        /// <summary>
        /// A fixed model name in this stub, where Unity reports the device's real model.
        /// </summary>
        public static string deviceModel => "host";
        public static string deviceUniqueIdentifier => Environment.MachineName;
    }

    /// <summary>An orthographic camera: world units per half screen height = orthographicSize.</summary>
    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public Color backgroundColor;
        public static Camera main
        {
            get
            {
                foreach (GameObject g in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = g.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }
        float scale => orthographicSize * 2f / Screen.height;
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * scale, c.y + (p.y - Screen.height / 2f) * scale, p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / scale + Screen.width / 2f, (p.y - c.y) / scale + Screen.height / 2f, p.z - c.z);
        }
        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(p), Vector3.forward);
        /// <summary>The world area on screen.</summary>
        internal Bounds view() => new Bounds(transform.position, new Vector3(Screen.width * scale, Screen.height * scale, 0));
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name => Engine.scene_name(buildIndex);
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.active_scene };
        /// <summary>Takes effect at the end of the frame, as in Unity.</summary>
        public static void LoadScene(int build_index) => Engine.request_scene(build_index);
        public static void LoadScene(string name) => Engine.request_scene(Engine.scene_index(name));
    }
}
