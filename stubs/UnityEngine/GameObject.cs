// Stand-in for UnityEngine.GameObject (the Unity engine is not here): a named node holding components, with its active state, tag and scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform transformComponent;
        internal SceneData ownScene;
        internal bool isAsset;
        internal bool awaitingBuild;
        bool activeSelfState = true;

        public GameObject(string name)
        {
            this.name = name;
            Player.RegisterGameObject(this);
            AttachComponent(new Transform());
        }

        /// <summary>
        /// Accepts any string; Unity throws when a tag that is not defined is set.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public Transform transform
        {
            get { return transformComponent; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public Scene scene
        {
            get { return new Scene(transformComponent.root.gameObject.ownScene); }
        }

        public bool activeSelf
        {
            get { return activeSelfState; }
        }

        public bool activeInHierarchy
        {
            get { return activeSelfState && (transformComponent.parentTransform == null || transformComponent.parentTransform.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelfState == value) return;
            bool wasActive = activeInHierarchy;
            activeSelfState = value;
            if (wasActive == activeInHierarchy) return;
            if (value) Lifecycle.Activate(this);
            else Lifecycle.Deactivate(this);
        }

        internal void AttachComponent(Component component)
        {
            component.gameObjectReference = this;
            if (component is Transform transform)
            {
                transformComponent = transform;
                components.Insert(0, transform);
            }
            else
            {
                components.Add(component);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        // A RectTransform takes the place of the Transform; [RequireComponent] types are added first, as in Unity.
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform))
            {
                if (!(transformComponent is RectTransform)) transformComponent.ReplaceWith(new RectTransform());
                return transformComponent;
            }
            foreach (RequireComponent require in type.GetCustomAttributes<RequireComponent>(true))
            {
                if (GetComponent(require.m_Type0) == null) AddComponent(require.m_Type0);
            }
            Component component = (Component)Activator.CreateInstance(type, true);
            AttachComponent(component);
            Lifecycle.ComponentAdded(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(component => !component.isDestroyed && type.IsInstanceOfType(component));
        }

        public T[] GetComponents<T>()
        {
            return components.Where(component => !component.isDestroyed && component is T).Cast<T>().ToArray();
        }

        public Component[] GetComponents(Type type)
        {
            return components.Where(component => !component.isDestroyed && type.IsInstanceOfType(component)).ToArray();
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            if (activeInHierarchy) CollectInChildren(this, found);
            return found.ToArray();
        }

        static void CollectInChildren<T>(GameObject gameObject, List<T> found)
        {
            found.AddRange(gameObject.GetComponents<T>());
            foreach (Transform child in gameObject.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf) CollectInChildren(child.gameObject, found);
            }
        }

        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
            {
                received |= Lifecycle.SendMessageTo(behaviour, methodName, value);
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// Any string can be searched, and no match gives null; Unity throws when the tag is not
        /// defined.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            return Player.LiveGameObjects().FirstOrDefault(gameObject => gameObject.activeInHierarchy && gameObject.tag == tag);
        }
    }
}
