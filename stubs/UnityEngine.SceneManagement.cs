/*
 * Stand-in for Unity's scene manager (UnityEngine.SceneManagement): the host registers a builder
 * per scene name; LoadScene swaps at the end of the frame, destroying all that DontDestroyOnLoad
 * did not keep, then runs that scene's builder.
 */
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
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static Scene activeScene;
        private static string pending;

        public static void Register(string sceneName, Action builder) { builders[sceneName] = builder; }
        public static Scene GetActiveScene() { return activeScene; }
        public static void LoadScene(string sceneName) { pending = sceneName; }

        internal static void LoadPending()
        {
            if (pending == null) return;
            string sceneName = pending;
            pending = null;
            if (!builders.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject g in Engine.objects.ToArray())
            {
                if (g.transform.parent == null && !g.keepOnLoad) Object.Destroy(g);
            }
            activeScene = new Scene { name = sceneName };
            builders[sceneName]();
        }
    }
}
