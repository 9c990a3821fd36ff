// Stand-in for the Unity engine (not the engine itself): scenes, frames, time, input, PlayerPrefs and the application.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>What the engine does between the scripts: the example and the tests call it to load scenes and run frames.</summary>
    public static class Engine
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal static bool loading;
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

        /// <summary>The builder makes the scene's objects and sets their fields when the scene loads.</summary>
        public static void Register(string sceneName, Action build) => builders[sceneName] = build;

        /// <summary>Keeps a template out of the scene: no messages, no physics; only its clones run.</summary>
        public static void Prefab(GameObject template)
        {
            template.inScene = false;
            scene.Remove(template);
            foreach (Transform child in template.transform.children)
                Prefab(child.gameObject);
        }

        public static IEnumerable<Component> Running => scene.Where(o => o.activeInHierarchy).ToList()
            .SelectMany(o => o.components.ToList()).Where(c => c && c.gameObject.activeInHierarchy);

        public static void Frame()
        {
            if (SceneManager.pending != null)
            {
                foreach (GameObject o in scene.ToList())
                    Object.Destroy(o);
                SceneManager.active = SceneManager.pending;
                SceneManager.pending = null;
                loading = true;
                builders[SceneManager.active]();
                loading = false;
                foreach (GameObject o in scene.ToList())
                    o.Awake();
            }
            foreach (Component c in Running)
                if (!c.started)
                {
                    c.started = true;
                    c.Call("Start", null);
                }
            if (Time.timeScale > 0)
            {
                foreach (Component c in Running)
                    c.Call("FixedUpdate", null);
                Physics2D.Step();
            }
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (Component c in Running)
                c.Call("Update", null);
        }

        public static void Frames(int count)
        {
            for (int n = 0; n < count; n++)
                Frame();
        }

        /// <summary>Tells every scene object of a focus change.</summary>
        public static void Focus(bool hasFocus)
        {
            foreach (Component c in Running)
                c.Call("OnApplicationFocus", hasFocus);
        }
    }

    public static class Time
    {
        public static float timeScale = 1, deltaTime, time, fixedDeltaTime = 0.02f;
    }

    public static class Input
    {
        /// <summary>In pixels, set by the engine's part.</summary>
        public static Vector3 mousePosition;
    }

    public static class Application
    {
        public static string openedURL;
        public static bool isQuitting;

        public static void OpenURL(string url)
        {
            openedURL = url;
            Console.WriteLine("[open url] " + url);
        }

        public static void Quit() => isQuitting = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Kept in memory for the process.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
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
        internal static string active, pending;

        /// <summary>Takes effect at the start of the next frame.</summary>
        public static void LoadScene(string sceneName) => pending = sceneName;
        public static Scene GetActiveScene() => new Scene { name = active };
    }
}
