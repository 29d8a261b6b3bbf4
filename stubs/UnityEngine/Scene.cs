// Stand-in for Unity's SceneManager, Scene and AsyncOperation (UnityEngine.SceneManagement): own code. A scene
// is the builder that the host registered under its name (Host.RegisterScene).
using System;

namespace UnityEngine
{
    public class AsyncOperation
    {
        internal string scene;
        internal int frames;

        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name)
        {
            this.name = name;
        }

        public string name { get; }
    }

    public static class SceneManager
    {
        static Scene active;
        static AsyncOperation pending;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName)
        {
            if (Known(sceneName))
            {
                // Loads at once, unlike Unity, where LoadScene completes on the next frame.
                Load(sceneName);
            }
        }

        // Progress rises 0.3, 0.6, 0.9 over three frames; the next frame loads.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!Known(sceneName))
            {
                return null;
            }
            pending = new AsyncOperation { scene = sceneName };
            return pending;
        }

        static bool Known(string sceneName)
        {
            if (Host.HasScene(sceneName))
            {
                return true;
            }
            Debug.LogError("Scene '" + sceneName + "' couldn't be loaded: no builder is registered for it");
            return false;
        }

        static void Load(string sceneName)
        {
            Host.LoadScene(sceneName);
            active = new Scene(sceneName);
            Host.Emit("scene", sceneName);
        }

        internal static void Tick()
        {
            AsyncOperation op = pending;
            if (op == null)
            {
                return;
            }
            op.frames++;
            if (op.progress < 0.9f)
            {
                op.progress = Math.Min(0.9f, op.frames * 0.3f);
            }
            else
            {
                pending = null;
                Load(op.scene);
                op.progress = 1;
                op.isDone = true;
            }
        }

        internal static void Reset()
        {
            active = default;
            pending = null;
        }
    }
}
