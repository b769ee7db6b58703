// Stand-in for the Unity engine's UI Text, post-processing volume and scene loading, written from what
// the scripts in src/ call (not Unity's own code).
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.Rendering.PostProcessing
{
    public class PostProcessVolume : Behaviour
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> loaders = new Dictionary<string, Action>();
        private static Scene activeScene;

        // For the host: what builds the scene of that name.
        public static void Register(string sceneName, Action loader)
        {
            loaders[sceneName] = loader;
        }

        public static Scene GetActiveScene()
        {
            return activeScene;
        }

        // Single mode removes every object of the scene, then builds the new one.
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            Engine.Clear();
            activeScene.name = sceneName;
            loaders[sceneName]();
        }
    }
}
