// Stand-in for UnityEngine.SceneManagement and AsyncOperation (the Unity engine is not here): scenes the host registers by name, loaded singly or additively, at once or in steps.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        /// <summary>
        /// The priority is kept, but unlike Unity's it does not change the order in which queued
        /// loads finish.
        /// </summary>
        public int priority { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    internal sealed class SceneData
    {
        internal string name;
    }

    public struct Scene
    {
        internal readonly SceneData data;

        internal Scene(SceneData data)
        {
            this.data = data;
        }

        public string name
        {
            get { return data?.name; }
        }

        /// <summary>
        /// Unlike Unity, which throws for a scene that is not loaded, this returns the roots still
        /// marked with the scene, and Unload relies on this after removing the scene from the list.
        /// </summary>
        public GameObject[] GetRootGameObjects()
        {
            SceneData scene = data;
            return Player.LiveGameObjects().Where(gameObject => gameObject.transform.parent == null && gameObject.ownScene == scene).ToArray();
        }
    }

    public static class SceneManager
    {
        class LoadOperation
        {
            public AsyncOperation operation;
            public string name;
            public LoadSceneMode mode;
        }

        internal static List<SceneData> loaded = new List<SceneData>();
        internal static SceneData active;
        static List<LoadOperation> loads = new List<LoadOperation>();
        static List<(SceneData, AsyncOperation)> unloads = new List<(SceneData, AsyncOperation)>();

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        internal static void Reset()
        {
            loaded = new List<SceneData>();
            active = null;
            loads = new List<LoadOperation>();
            unloads = new List<(SceneData, AsyncOperation)>();
            sceneLoaded = null;
        }

        internal static SceneData ActiveSceneData()
        {
            if (active == null)
            {
                active = new SceneData { name = "Untitled" };
                loaded.Add(active);
            }
            return active;
        }

        public static Scene GetActiveScene()
        {
            return new Scene(ActiveSceneData());
        }

        public static void LoadScene(string sceneName)
        {
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            AsyncOperation operation = LoadSceneAsync(sceneName, mode);
            if (operation != null) operation.progress = 0.9f;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            if (!Player.sceneBuilders.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return null;
            }
            AsyncOperation operation = new AsyncOperation();
            loads.Add(new LoadOperation { operation = operation, name = sceneName, mode = mode });
            return operation;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            // Unlike Unity, which will not unload the only loaded scene, this one can unload it,
            // and the active scene then becomes null.
            SceneData scene = loaded.FirstOrDefault(candidate => candidate.name == sceneName);
            if (scene == null)
            {
                Debug.LogError("Scene to unload is invalid: " + sceneName);
                return null;
            }
            AsyncOperation operation = new AsyncOperation();
            unloads.Add((scene, operation));
            return operation;
        }

        // One frame of loading: each load advances 0.3 towards 0.9, then builds its scene once activation is allowed; queued unloads happen.
        internal static void ProcessOperations()
        {
            foreach ((SceneData scene, AsyncOperation operation) in unloads.ToArray())
            {
                Unload(scene);
                operation.progress = 1f;
                operation.isDone = true;
            }
            unloads.Clear();
            foreach (LoadOperation load in loads.ToArray())
            {
                load.operation.progress = Mathf.Min(0.9f, load.operation.progress + 0.3f);
                if (load.operation.progress < 0.9f || !load.operation.allowSceneActivation) continue;
                loads.Remove(load);
                Build(load.name, load.mode);
                load.operation.progress = 1f;
                load.operation.isDone = true;
            }
        }

        static void Build(string sceneName, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (SceneData old in loaded.ToArray()) Unload(old);
            }
            SceneData scene = new SceneData { name = sceneName };
            loaded.Add(scene);
            if (active == null || mode == LoadSceneMode.Single) active = scene;
            Player.BuildScene(scene, Player.sceneBuilders[sceneName]);
            sceneLoaded?.Invoke(new Scene(scene), mode);
        }

        static void Unload(SceneData scene)
        {
            if (!loaded.Remove(scene)) return;
            foreach (GameObject root in new Scene(scene).GetRootGameObjects()) Lifecycle.DestroyGameObject(root);
            if (active == scene) active = loaded.FirstOrDefault();
        }
    }
}
