// Stand-in for the Unity engine: time, input, logging, application, preferences, screen, cursor and layers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float fixedTime { get; internal set; }
        public static float fixedDeltaTime = Engine.FixedStep;
        public static int frameCount { get; internal set; }
        internal static void BeginFrame(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            // Nothing caps the step here, whereas Unity limits deltaTime to Time.maximumDeltaTime,
            // so a long frame passes through whole.
            deltaTime = dt * timeScale;
            time += deltaTime;
        }
        internal static void Reset() { timeScale = 1; deltaTime = unscaledDeltaTime = time = unscaledTime = fixedTime = 0; frameCount = 0; }
    }

    /// <summary>
    /// The numeric values differ from Unity's, where Space is 32 and A is 97, so convert keys by
    /// name, not by number.
    /// </summary>
    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, LeftShift, RightShift, LeftControl, UpArrow, DownArrow, LeftArrow, RightArrow,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9, Mouse0, Mouse1, Mouse2
    }

    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
        static readonly HashSet<string> pendingDown = new HashSet<string>(), pendingUp = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static string[] joysticks = new string[0];

        // ---- host calls: a name is a KeyCode's name or a button's ----
        public static void Hold(string name) { if (held.Add(name)) pendingDown.Add(name); }
        public static void Release(string name) { if (held.Remove(name)) pendingUp.Add(name); }
        public static void SetAxis(string name, float value) { axes[name] = value; }
        // As in Unity, an unplugged controller leaves a blank name in its slot.
        public static void PlugController(bool plugged) { joysticks = plugged ? new[] { "Controller (Xbox One For Windows)" } : Array.ConvertAll(joysticks, _ => string.Empty); }
        internal static void BeginFrame()
        {
            down.Clear(); down.UnionWith(pendingDown); pendingDown.Clear();
            up.Clear(); up.UnionWith(pendingUp); pendingUp.Clear();
        }
        internal static void Reset() { held.Clear(); down.Clear(); up.Clear(); pendingDown.Clear(); pendingUp.Clear(); axes.Clear(); joysticks = new string[0]; }

        /// <summary>
        /// A button or axis name that is never set gives false or zero here, whereas Unity throws
        /// for a name not set up in its input manager.
        /// </summary>
        public static bool GetButton(string name) => held.Contains(name);
        public static bool GetButtonDown(string name) => down.Contains(name);
        public static bool GetButtonUp(string name) => up.Contains(name);
        public static bool GetKey(KeyCode key) => held.Contains(key.ToString());
        public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());
        public static bool GetMouseButtonDown(int button) => down.Contains("Mouse" + button);
        public static string[] GetJoystickNames() => (string[])joysticks.Clone();

        /// <summary>
        /// Both return the same value here: Unity smooths GetAxis over time, while GetAxisRaw gives
        /// key presses as -1, 0 or 1 at once.
        /// </summary>
        public static float GetAxisRaw(string name) => GetAxis(name);
        public static float GetAxis(string name)
        {
            axes.TryGetValue(name, out float v);
            if (name == "Horizontal") v += Keys(KeyCode.D, KeyCode.RightArrow) - Keys(KeyCode.A, KeyCode.LeftArrow);
            if (name == "Vertical") v += Keys(KeyCode.W, KeyCode.UpArrow) - Keys(KeyCode.S, KeyCode.DownArrow);
            return Mathf.Clamp(v, -1, 1);
        }
        static float Keys(KeyCode a, KeyCode b) => GetKey(a) || GetKey(b) ? 1 : 0;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print(message?.ToString() ?? "Null");
        public static void LogWarning(object message) => Engine.Print("Warning: " + message);
        public static void LogError(object message) => Engine.Print("Error: " + message);
        public static void LogException(Exception e) => Engine.Print("Error: " + e.GetType().Name + ": " + e.Message + " " + FirstFrame(e));
        static string FirstFrame(Exception e) => e.StackTrace?.Split('\n').FirstOrDefault()?.Trim() ?? "";
        /// <summary>
        /// Both overloads draw nothing.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0) { }
    }

    public static class Application
    {
        /// <summary>
        /// Settable and set to the working directory here, whereas Unity gives a read-only folder
        /// per application and user.
        /// </summary>
        public static string persistentDataPath { get; set; } = System.IO.Directory.GetCurrentDirectory();
        public static void Quit() => Engine.Quit();
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// The values live only in memory and are lost when the process ends; Unity writes them to
        /// disk.
        /// </summary>
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        public static void SetString(string key, string value) => values[key] = value;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out string v) ? v : defaultValue;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) => values.Remove(key);
        public static void DeleteAll() => values.Clear();
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 and writable, whereas Unity reports the actual window size.
        /// </summary>
        public static int width = 1920;
        public static int height = 1080;
    }

    public enum CursorLockMode { None, Locked, Confined }
    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState = CursorLockMode.None;
    }

    public struct LayerMask
    {
        static readonly string[] names = new string[32];
        static LayerMask()
        {
            names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast"; names[4] = "Water"; names[5] = "UI";
        }
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
        public static int NameToLayer(string name) => Array.IndexOf(names, name);
        public static int GetMask(params string[] layers) => layers.Select(NameToLayer).Where(i => i >= 0).Aggregate(0, (m, i) => m | 1 << i);
        /// <summary>A host call: names a project layer, as the project's tag manager does.</summary>
        public static void Register(int layer, string name) { names[layer] = name; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static int sceneCountInBuildSettings => Engine.SceneNames.Count;
        public static Scene GetActiveScene() => new Scene { name = Engine.sceneName, buildIndex = Engine.sceneIndex };
        public static void LoadScene(int index) => Engine.RequestLoad(index);
        public static void LoadScene(string name) => LoadScene(Engine.SceneIndex(name));
        public static AsyncOperation LoadSceneAsync(int index)
        {
            var op = new AsyncOperation();
            Engine.RequestLoad(index, op);
            return op;
        }
        public static AsyncOperation LoadSceneAsync(string name) => LoadSceneAsync(Engine.SceneIndex(name));
    }
}

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }
}
