// Stand-in for Unity's scene manager: scenes are builders the host registers by name; loading one
// destroys the current scene's objects and runs its builder (a scene with no builder is empty).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static string activeScene = "";

        /// <summary>
        /// Host call: registers the code that builds a scene.
        /// </summary>
        public static void AddScene(string name, Action build)
        {
            builders[name] = build;
        }

        public static void LoadScene(string sceneName)
        {
            Engine.LoadScene(sceneName);
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = activeScene };
        }
    }
}
