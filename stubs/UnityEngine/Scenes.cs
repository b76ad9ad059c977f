// Stand-in of the Unity engine (not Unity's code): scene loading. AddScene stands for the build
// settings: a scene is the code that builds its objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>progress is 0.9 from the frame after it starts; the scene loads on the first frame
    /// allowSceneActivation is true, and isDone follows.</summary>
    public class AsyncOperation
    {
        internal string scene;
        internal int frame = Engine.frame;

        public float progress { get; private set; }
        public bool isDone { get; private set; }
        public bool allowSceneActivation { get; set; } = true;

        internal void Tick()
        {
            if (Engine.frame <= frame) return;
            progress = 0.9f;
            if (!allowSceneActivation) return;
            Engine.loads.Remove(this);
            SceneManagement.SceneManager.LoadScene(scene);
            progress = 1;
            isDone = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string active = "";

        /// <summary>Stand-in: registers a scene by name with the code that builds it.</summary>
        public static void AddScene(string name, Action build) => scenes[name] = build;

        public static Scene GetActiveScene() => new Scene { name = active };

        /// <summary>Destroys what DontDestroyOnLoad did not keep, builds the scene, then sends
        /// OnLevelWasLoaded.</summary>
        public static void LoadScene(string sceneName)
        {
            if (!scenes.TryGetValue(sceneName, out Action build))
            {
                Debug.LogError($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in Engine.objects.Where(o => o.transform.parent == null && !o.kept).ToList())
                Object.DestroyNow(go);
            active = sceneName;
            build();
            foreach (MonoBehaviour behaviour in Engine.objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList())
                Engine.Send(behaviour, "OnLevelWasLoaded");
        }

        /// <summary>Null for an unknown scene, as in Unity.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!scenes.ContainsKey(sceneName))
            {
                LoadScene(sceneName);
                return null;
            }
            var load = new AsyncOperation { scene = sceneName };
            Engine.loads.Add(load);
            return load;
        }

        internal static void Reset()
        {
            scenes.Clear();
            active = "";
        }
    }
}
