// Stand-in for UnityEngine.Component and Behaviour (the Unity engine is not here): a part of a GameObject, reaching its siblings; Behaviour adds enabled.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject gameObjectReference;

        public GameObject gameObject
        {
            get { return gameObjectReference; }
        }

        public Transform transform
        {
            get { return gameObjectReference.transformComponent; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.GetComponentsInChildren<T>();
        }

        /// <summary>
        /// Unity's Component also has SendMessage overloads that take a SendMessageOptions, so a
        /// caller can say whether a missing receiver is an error; this stub has none.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            gameObject.SendMessage(methodName, value);
        }
    }

    public class Behaviour : Component
    {
        bool enabledState = true;

        public bool enabled
        {
            get { return enabledState; }
            set
            {
                if (enabledState == value) return;
                enabledState = value;
                Lifecycle.EnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return enabledState && gameObject.activeInHierarchy && !isDestroyed; }
        }
    }
}
