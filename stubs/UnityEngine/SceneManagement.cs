// Stand-in for the Unity engine: scenes, built by the host's builders, and their asynchronous loading.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AsyncOperation
    {
        internal string scene;

        public bool allowSceneActivation = true;

        public bool isDone { get; internal set; }

        /// <summary>0.9 until the scene is activated, as while activation is held back.</summary>
        public float progress => isDone ? 1 : 0.9f;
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
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string active;
        static AsyncOperation pending;

        /// <summary>(host) The builder creates the scene's objects.</summary>
        public static void Register(string sceneName, Action build) => builders[sceneName] = build;

        public static Scene GetActiveScene() => new Scene { name = active };

        /// <summary>Destroys all but the kept objects and builds the scene at once.</summary>
        public static void LoadScene(string sceneName)
        {
            pending = null;
            Engine.Unload();
            active = sceneName;
            builders[sceneName]();
            Engine.Awaken();
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) => pending = new AsyncOperation { scene = sceneName };

        // At the end of a frame, a load whose activation is allowed replaces the scene.
        internal static void Activate()
        {
            if (pending == null || !pending.allowSceneActivation)
                return;
            var operation = pending;
            LoadScene(operation.scene);
            operation.isDone = true;
        }
    }
}
