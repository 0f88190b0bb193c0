// Stand-in for the Unity engine's static services (UnityEngine: Time, Input, Screen, Application, Debug,
// PlayerPrefs, Resources, AudioListener; UnityEngine.SceneManagement.SceneManager). Not Unity's code:
// a plain replacement written from what src/ calls. What leaves the scene is written to Host.Log.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; } = 0.02f;
        public static float timeScale { get; set; } = 1;
        public static float timeSinceLevelLoad { get; internal set; }
    }

    public enum KeyCode { Escape, F5 }

    public enum TouchPhase { Began, Moved, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    // Input given by the host counts for the next frame; the mouse position and the axes stay as set.
    public static class Input
    {
        internal class State
        {
            public readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
            public readonly HashSet<int> mouseDown = new HashSet<int>(), mouseUp = new HashSet<int>();
            public readonly List<Touch> touches = new List<Touch>();
        }

        internal static State pending = new State(), frame = new State();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; internal set; }
        public static int touchCount => frame.touches.Count;
        public static Touch GetTouch(int index) => frame.touches[index];
        public static bool GetKeyDown(KeyCode key) => frame.down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => frame.up.Contains(key);
        public static bool GetMouseButtonDown(int button) => frame.mouseDown.Contains(button);
        public static bool GetMouseButtonUp(int button) => frame.mouseUp.Contains(button);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;

        internal static void BeginFrame() { frame = pending; pending = new State(); }
        internal static void EndFrame() => frame = new State();

        internal static void Reset()
        {
            pending = new State();
            frame = new State();
            axes.Clear();
            mousePosition = new Vector3(0, 0, 0);
        }
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static bool fullScreen { get; private set; }
        public static Resolution currentResolution => new Resolution { width = 1920, height = 1080 };

        // Writes to the log only a change, as a player sees the window change.
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            if (width != Screen.width || height != Screen.height || fullscreen != fullScreen)
                Host.Write("Resolution: " + width + "x" + height + (fullscreen ? " full screen" : " window"));
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        public static RuntimePlatform platform => Host.Platform;

        public static void OpenURL(string url) => Host.Write("OpenURL: " + url);

        public static void Quit()
        {
            Host.Write("Quit");
            Host.HasQuit = true;
        }
    }

    public static class Debug
    {
        public static void LogError(object message) => Host.Write("Error: " + message);
        public static void LogException(Exception exception) => Host.Write("Error: " + exception);
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> store = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => store.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => store[key] = value;
        public static string GetString(string key, string defaultValue = "") => store.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => store[key] = value;
    }

    // A path with no prefab registered by the host loads a blank placeholder named after it.
    public static class Resources
    {
        public static Object Load(string path) => Host.LoadPrefab(path);
        public static void UnloadUnusedAssets() { }
    }

    public static class AudioListener
    {
        internal static float level = 1;

        public static float volume
        {
            get => level;
            set
            {
                if (value != level) Host.Write("Volume: " + value);
                level = value;
            }
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenuAttribute : Attribute
    {
        public AddComponentMenuAttribute(string menuName) { }
    }
}

namespace UnityEngine.SceneManagement
{
    // The scene switches once the progress has reached 0.9, a few frames later.
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Host.LoadAsync(sceneBuildIndex);
    }
}
