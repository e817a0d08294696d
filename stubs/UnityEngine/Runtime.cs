// Stand-in for Unity: input, time, saved preferences, the cursor, the application and scene loading.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { Space, Escape, F, Q }

    public static class Input
    {
        /// <summary>Set by the host for one frame.</summary>
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static bool fire1;

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetKeyDown(string name) => Enum.TryParse(name, true, out KeyCode key) && keysDown.Contains(key);
        public static bool GetButtonDown(string buttonName) => buttonName == "Fire1" && fire1;
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;

        internal static void Clear()
        {
            keysDown.Clear();
            axes.Clear();
            fire1 = false;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime => EngineHost.FrameTime * timeScale;
    }

    /// <summary>Kept in memory for the run; a missing key reads 0.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static float GetFloat(string key) => values.TryGetValue(key, out object v) && v is float f ? f : 0;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }

    public static class Application
    {
        public static void Quit() => EngineHost.quit = true;
    }

    public static class AudioListener
    {
        public static float volume = 1;
        public static bool pause;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame: every object goes and the scene's builder runs.</summary>
        public static void LoadScene(string sceneName) => EngineHost.RequestScene(sceneName);
    }
}
