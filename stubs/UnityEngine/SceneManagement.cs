// Stand-in for the Unity engine: scenes built by registered builders, SceneManager and AsyncOperation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal string _scene;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        internal static AsyncOperation Done() => new AsyncOperation { isDone = true, progress = 1f };
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public bool isLoaded => name != null && SceneManager.GetActiveScene().name == name;

        public GameObject[] GetRootGameObjects() =>
            !isLoaded ? new GameObject[0] : Engine.SceneObjects().Where(g => g.transform.parent == null && !g._dontDestroy).ToArray();
    }

    public static class SceneManager
    {
        private static readonly List<(string name, Action build)> _scenes = new List<(string, Action)>();
        private static readonly List<AsyncOperation> _loads = new List<AsyncOperation>();
        private static Scene _active;

        public static void Register(string name, Action build)
        {
            _scenes.RemoveAll(s => s.name == name);
            _scenes.Add((name, build));
        }

        public static Scene GetActiveScene() => _active;

        public static void LoadScene(string sceneName)
        {
            if (!Known(sceneName)) return;
            // Outside a frame the scene is built during this call; Unity always defers LoadScene
            // to the next frame.
            if (Engine.InFrame) _loads.Add(new AsyncOperation { _scene = sceneName, progress = 0.9f });
            else Load(sceneName);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!Known(sceneName)) return null;
            var op = new AsyncOperation { _scene = sceneName };
            _loads.Add(op);
            return op;
        }

        private static bool Known(string name)
        {
            if (_scenes.Any(s => s.name == name)) return true;
            Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            return false;
        }

        internal static void EndOfFrame()
        {
            foreach (AsyncOperation op in _loads.ToArray())
            {
                // Fixed steps stand in for real loading: an async load reads 0.45, then 0.9, over
                // two frame ends, and activates at the third if allowSceneActivation is true.
                if (op.progress < 0.9f) op.progress = Math.Min(0.9f, op.progress + 0.45f);
                else if (op.allowSceneActivation)
                {
                    _loads.Remove(op);
                    Load(op._scene);
                    op.progress = 1f;
                    op.isDone = true;
                }
            }
        }

        private static void Load(string name)
        {
            int index = _scenes.FindIndex(s => s.name == name);
            foreach (GameObject go in Engine.SceneObjects().ToArray())
                if (go.transform.parent == null && !go._dontDestroy) Engine.DestroyNow(go);
            _active = new Scene { name = name };
            Engine._building = true;
            try { Engine.Catch(_scenes[index].build); }
            finally { Engine._building = false; }
            Engine.WakeDeferred();
        }

        internal static void Clear()
        {
            _scenes.Clear();
            _loads.Clear();
            _active = default;
        }
    }
}
