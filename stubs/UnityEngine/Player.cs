// Stand-in for the Unity player itself (the Unity engine is not here): the frame loop, scene and prefab building, pausing and quitting, driven by the host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Player
    {
        class BuildContext
        {
            public SceneData scene;
            public bool isPrefab;
            public readonly List<GameObject> made = new List<GameObject>();
        }

        /// <summary>
        /// Unity loads scenes and prefabs from built project data; here they come from builder
        /// delegates the host registers by name or path, and a later registration under the same
        /// key replaces the earlier one.
        /// </summary>
        internal static Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        internal static Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
        internal static List<GameObject> gameObjects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly SceneData DontDestroyOnLoadScene = new SceneData { name = "DontDestroyOnLoad" };
        static List<BuildContext> builds = new List<BuildContext>();
        static SceneData wakingScene;
        static List<(Object target, double dueTime)> destroys = new List<(Object, double)>();

        public static string ResourcesRoot { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static float MicrophoneLevel { get; set; }
        public static bool HasQuit { get; private set; }

        public static IEnumerable<Scene> LoadedScenes
        {
            get
            {
                List<Scene> scenes = SceneManager.loaded.Select(scene => new Scene(scene)).ToList();
                Scene keptScene = new Scene(DontDestroyOnLoadScene);
                if (keptScene.GetRootGameObjects().Length > 0) scenes.Add(keptScene);
                return scenes;
            }
        }

        public static void RegisterScene(string name, Action build)
        {
            sceneBuilders[name] = build;
        }

        public static void RegisterPrefab(string path, Func<GameObject> build)
        {
            prefabBuilders[path] = build;
        }

        public static void PressKey(KeyCode key)
        {
            Input.Press(key);
        }

        public static void Frame()
        {
            Time.Advance();
            Input.BeginFrame();
            SceneManager.ProcessOperations();
            RunStarts();
            // Unity calls FixedUpdate zero or more times a frame on its fixed timestep; this stub
            // calls it exactly once each frame, right before Update.
            CallOnActive("FixedUpdate");
            CallOnActive("Update");
            Invokes.RunDue();
            Coroutines.RunDue(false);
            CallOnActive("LateUpdate");
            // Unity advances Animators between Update and LateUpdate; here they advance after
            // LateUpdate, so a LateUpdate sees animator state from before this frame's step.
            foreach (Animator animator in FindObjects(typeof(Animator), false).Cast<Animator>())
            {
                if (animator.isActiveAndEnabled) animator.Advance(Time.deltaTime);
            }
            Coroutines.RunDue(true);
            List<(Object target, double dueTime)> pending = destroys;
            destroys = pending.Where(entry => Time.timeAsDouble < entry.dueTime - Time.Epsilon).ToList();
            foreach ((Object target, double dueTime) in pending)
            {
                if (Time.timeAsDouble >= dueTime - Time.Epsilon) DestroyNow(target);
            }
        }

        public static void Run(float seconds)
        {
            double end = Time.unscaledTimeAsDouble + seconds;
            while (Time.unscaledTimeAsDouble < end - Time.Epsilon && !HasQuit) Frame();
        }

        public static void SetPaused(bool paused)
        {
            if (paused) CallOnAwoken("OnApplicationFocus", false);
            CallOnAwoken("OnApplicationPause", paused);
            if (!paused) CallOnAwoken("OnApplicationFocus", true);
        }

        public static void QuitApplication()
        {
            CallOnAwoken("OnApplicationQuit", null);
            PlayerPrefs.Save();
            HasQuit = true;
        }

        // Everything made so far counts as destroyed, so that static references the game keeps compare equal to null.
        public static void Reset()
        {
            foreach (GameObject gameObject in gameObjects)
            {
                gameObject.isDestroyed = true;
                foreach (Component component in gameObject.components) component.isDestroyed = true;
            }
            foreach (Object asset in Resources.LoadedAssets()) asset.isDestroyed = true;
            sceneBuilders = new Dictionary<string, Action>();
            prefabBuilders = new Dictionary<string, Func<GameObject>>();
            gameObjects = new List<GameObject>();
            behaviours = new List<MonoBehaviour>();
            builds = new List<BuildContext>();
            wakingScene = null;
            destroys = new List<(Object, double)>();
            Coroutines.running = new List<Coroutine>();
            Invokes.Reset();
            SceneManager.Reset();
            Resources.Reset();
            PlayerPrefs.Reset();
            Input.Reset();
            Time.Reset();
            MicrophoneLevel = 0f;
            HasQuit = false;
        }

        static void RunStarts()
        {
            while (true)
            {
                List<MonoBehaviour> starting = behaviours.Where(behaviour => behaviour.enabledCalled && !behaviour.started).ToList();
                if (starting.Count == 0) return;
                foreach (MonoBehaviour behaviour in starting)
                {
                    if (!behaviour.enabledCalled || behaviour.started) continue;
                    behaviour.started = true;
                    Lifecycle.Call(behaviour, "Start", null, true);
                }
            }
        }

        static void CallOnActive(string message)
        {
            // A script switched on during this pass gets its call from the next frame on.
            foreach (MonoBehaviour behaviour in behaviours.Where(behaviour => behaviour.started && behaviour.enabledCalled).ToArray())
            {
                if (behaviour.enabledCalled && !behaviour.isDestroyed && Lifecycle.HasMethod(behaviour, message))
                {
                    Lifecycle.Call(behaviour, message, null, false);
                }
            }
        }

        static void CallOnAwoken(string message, object value)
        {
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (behaviour.awoken && !behaviour.isDestroyed && behaviour.gameObject.activeInHierarchy && Lifecycle.HasMethod(behaviour, message))
                {
                    Lifecycle.Call(behaviour, message, value, true);
                }
            }
        }

        internal static void RegisterGameObject(GameObject gameObject)
        {
            gameObjects.Add(gameObject);
            if (builds.Count == 0)
            {
                gameObject.ownScene = wakingScene ?? SceneManager.ActiveSceneData();
                return;
            }
            BuildContext context = builds[builds.Count - 1];
            context.made.Add(gameObject);
            gameObject.awaitingBuild = true;
            gameObject.isAsset = context.isPrefab;
            gameObject.ownScene = context.scene;
        }

        internal static void BuildScene(SceneData scene, Action build)
        {
            RunBuild(new BuildContext { scene = scene }, () =>
            {
                build();
                return null;
            });
        }

        internal static GameObject BuildPrefab(Func<GameObject> build)
        {
            return RunBuild(new BuildContext { isPrefab = true }, build);
        }

        // Objects made while building stay asleep until the builder returns; then blank placeholders are filled and a scene's active objects wake.
        // Objects their Awake/OnEnable make belong to that scene too.
        static GameObject RunBuild(BuildContext context, Func<GameObject> build)
        {
            GameObject result;
            builds.Add(context);
            try
            {
                result = build();
                for (int index = 0; index < context.made.Count; index++)
                {
                    foreach (Component component in context.made[index].components.ToArray()) Placeholders.Fill(component);
                }
            }
            finally
            {
                builds.Remove(context);
            }
            SceneData outerScene = wakingScene;
            wakingScene = context.scene ?? wakingScene;
            try
            {
                EndBuild(context.made, !context.isPrefab);
            }
            finally
            {
                wakingScene = outerScene;
            }
            return result;
        }

        internal static void EndBuild(List<GameObject> made, bool wake)
        {
            foreach (GameObject gameObject in made) gameObject.awaitingBuild = false;
            if (!wake) return;
            foreach (GameObject gameObject in made)
            {
                foreach (MonoBehaviour behaviour in gameObject.GetComponents<MonoBehaviour>())
                {
                    if (!gameObject.isDestroyed && gameObject.activeInHierarchy) Lifecycle.Wake(behaviour);
                }
            }
        }

        internal static bool IsBuilding
        {
            get { return builds.Count > 0; }
        }

        internal static IEnumerable<GameObject> LiveGameObjects()
        {
            return gameObjects.Where(gameObject => !gameObject.isDestroyed && !gameObject.isAsset && !gameObject.awaitingBuild).ToArray();
        }

        // Objects of a type (class or interface): active ones in loaded scenes, or with all also inactive ones, prefab templates and loaded assets.
        internal static Object[] FindObjects(Type type, bool all)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject gameObject in all ? gameObjects.Where(candidate => !candidate.isDestroyed).ToArray() : LiveGameObjects())
            {
                if (!all && !gameObject.activeInHierarchy) continue;
                if (type.IsInstanceOfType(gameObject)) found.Add(gameObject);
                found.AddRange(gameObject.components.Where(component => !component.isDestroyed && type.IsInstanceOfType(component)));
            }
            if (all) found.AddRange(Resources.LoadedAssets().Where(type.IsInstanceOfType));
            if (!typeof(Object).IsAssignableFrom(type)) return found.ToArray();
            Object[] typed = (Object[])Array.CreateInstance(type, found.Count);
            found.CopyTo(typed);
            return typed;
        }

        internal static void ScheduleDestroy(Object target, float delay)
        {
            destroys.Add((target, Time.timeAsDouble + delay));
        }

        internal static void DestroyNow(Object target)
        {
            if (!target) return;
            // Unity refuses to destroy a Transform and logs an error; this stub destroys the
            // Transform's whole GameObject instead.
            if (target is GameObject gameObject) Lifecycle.DestroyGameObject(gameObject);
            else if (target is Transform transform) Lifecycle.DestroyGameObject(transform.gameObject);
            else if (target is Component component) Lifecycle.DestroyComponent(component);
            else target.isDestroyed = true;
        }
    }
}
