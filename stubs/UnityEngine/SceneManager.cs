/*
 * Stand-in for UnityEngine.SceneManagement: scenes are build actions that GameBuilder registers
 * by name; loading one destroys every root object, clears the tweens and runs the build.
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
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string activeName = "";

        // Host-facing: what LoadScene(name) builds.
        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = activeName };
        }

        // Inside a frame the load happens at its end, as in Unity.
        public static void LoadScene(string sceneName)
        {
            if (!scenes.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been registered.");
                return;
            }
            if (Engine.inFrame)
                Engine.pendingScene = sceneName;
            else
                LoadNow(sceneName);
        }

        internal static void LoadNow(string sceneName)
        {
            foreach (GameObject go in Engine.Roots)
                Object.DestroyImmediate(go);
            LeanTween.reset();
            activeName = sceneName;
            scenes[sceneName]();
        }
    }
}
