// A plain stand-in for the Unity engine's scene manager and frame loop.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }

        public GameObject[] GetRootGameObjects() => SceneManager.objects.ToArray();
    }

    public static class SceneManager
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static Scene active;
        static int? pending;

        // Stands in for the build settings: the builder makes the objects of the scene at that index.
        public static void Register(int buildIndex, Action build) => builders[buildIndex] = build;

        public static Scene GetActiveScene() => active;

        internal static List<T> All<T>() => objects.SelectMany(o => o.components).OfType<T>().ToList();

        // Takes effect at the end of the frame, or at once between frames.
        public static void LoadScene(int sceneBuildIndex)
        {
            pending = sceneBuildIndex;
            if (!Engine.inFrame) LoadPending();
        }

        public static void LoadSceneAsync(int sceneBuildIndex) => LoadScene(sceneBuildIndex);

        internal static void LoadPending()
        {
            if (pending is not int index) return;
            pending = null;
            objects.Clear();
            active = new Scene { buildIndex = index };
            builders[index]();
        }
    }
}

namespace UnityEngine
{
    using UnityEngine.SceneManagement;

    // The engine's part that the host drives: one frame is one fixed step.
    public static class Engine
    {
        internal static bool inFrame;
        static int frames;

        public static void RunFrame()
        {
            inFrame = true;
            try
            {
                Time.time = ++frames * Time.deltaTime;
                Input.NextFrame();
                foreach (var behaviour in SceneManager.All<MonoBehaviour>().Where(b => !b.started))
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
                foreach (var behaviour in SceneManager.All<MonoBehaviour>().Where(b => b.started)) behaviour.Send("FixedUpdate");
                Physics2D.Step();
                foreach (var behaviour in SceneManager.All<MonoBehaviour>().Where(b => b.started)) behaviour.Send("Update");
                Object.RemoveDestroyed();
            }
            finally
            {
                inFrame = false;
            }
            SceneManager.LoadPending();
        }
    }
}
