// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement): the frame loop, time, input,
// coroutine waits, scenes, the data folder and the log. Not Unity's code: a plain replacement that plays the
// engine's part for the game's scripts. Engine is the stand-in's own entry: the caller plays frames with it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> gameObjects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static int frameCount;
        internal static double time;
        static bool playing;

        // Plays frames of the given length until the given time has passed.
        public static void Play(float seconds, float frameLength = 0.02f)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / frameLength));
            for (int i = 0; i < frames; i++) Frame(frameLength);
        }

        // Unloads every object and starts the clock, the input and the scene again.
        public static void Reset()
        {
            foreach (GameObject go in gameObjects.ToList()) Object.Destroy(go);
            Physics.Reset();
            Input.Reset();
            frameCount = 0;
            time = 0;
            SceneManagement.SceneManager.activeScene = "";
        }

        static void Frame(float deltaTime)
        {
            frameCount++;
            time += deltaTime;
            Time.deltaTime = deltaTime;
            Input.BeginFrame();
            playing = true;
            AwakeIfPlaying(components);
            foreach (MonoBehaviour b in Behaviours()) if (b.enabled && b.awoken && !b.started && Live(b)) { b.started = true; b.Send("Start"); }
            Physics.Step();
            foreach (MonoBehaviour b in Behaviours()) if (b.enabled && b.started && Live(b)) b.Send("Update");
            foreach (MonoBehaviour b in Behaviours()) if (Live(b)) b.RunCoroutines();
            foreach (Component c in components.ToList()) if (Live(c)) c.EngineStep(deltaTime);
            foreach (MonoBehaviour b in Behaviours()) if (b.enabled && b.started && Live(b)) b.Send("LateUpdate");
            playing = false;
            Input.EndFrame();
        }

        // Awake for the behaviours of active objects that have not had it, in the order they were added:
        // all of them as a frame begins, only the new ones when a component is added or an object activated in play.
        internal static void AwakeIfPlaying(IEnumerable<Component> added)
        {
            if (!playing) return;
            foreach (MonoBehaviour b in added.OfType<MonoBehaviour>().ToList()) if (!b.awoken && Live(b)) { b.awoken = true; b.Send("Awake"); }
        }

        static List<MonoBehaviour> Behaviours() => components.OfType<MonoBehaviour>().ToList();
        static bool Live(Component c) => !c.destroyed && c.gameObject.activeInHierarchy;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
    }

    // The caller sets the input; a click is down on the next frame and up on the one after.
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> buttons = new HashSet<string>();
        static int clickFrames;
        static bool down, up;

        public static Vector3 mousePosition { get; set; }
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
        public static bool GetButton(string buttonName) => buttons.Contains(buttonName);

        public static void Click(Vector3 position) { mousePosition = position; clickFrames = 2; }
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        public static void SetButton(string buttonName, bool held) { if (held) buttons.Add(buttonName); else buttons.Remove(buttonName); }

        internal static void BeginFrame() { down = clickFrames == 2; up = clickFrames == 1; }
        internal static void EndFrame() { if (clickFrames > 0) clickFrames--; down = up = false; }
        internal static void Reset() { axes.Clear(); buttons.Clear(); clickFrames = 0; mousePosition = Vector3.zero; }
    }

    public static class Application
    {
        static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "UpinIpin");

        // The save folder; a test may point it elsewhere.
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(dataPath); return dataPath; }
            set => dataPath = value;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Resources
    {
        // The stand-in holds no assets to unload.
        public static void UnloadUnusedAssets() { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        internal static string activeScene = "";

        // No scene files exist here: the current objects are unloaded and the scene asked for is kept as the active one.
        public static void LoadScene(string sceneName)
        {
            foreach (GameObject go in Engine.gameObjects.ToList()) Object.Destroy(go);
            activeScene = sceneName;
        }

        public static Scene GetActiveScene() => new Scene { name = activeScene };
    }
}
