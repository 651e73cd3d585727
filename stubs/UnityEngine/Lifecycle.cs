// Stand-in for Unity's script lifecycle (the Unity engine is not here): finds messages by name and calls Awake/OnEnable/OnDisable/OnDestroy as objects wake, switch and go.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Lifecycle
    {
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

        static MethodInfo[] FindMethods(Type type, string methodName)
        {
            if (methods.TryGetValue((type, methodName), out MethodInfo[] found)) return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type current = type; current != null && current != typeof(MonoBehaviour); current = current.BaseType)
            {
                list.AddRange(current.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(method => method.Name == methodName && method.GetParameters().Length <= 1 && !method.ContainsGenericParameters));
            }
            found = list.ToArray();
            methods[(type, methodName)] = found;
            return found;
        }

        internal static bool HasMethod(MonoBehaviour target, string methodName)
        {
            return FindMethods(target.GetType(), methodName).Length > 0;
        }

        // Calls the method by name, with value if it takes one; an IEnumerator result runs as a coroutine when runCoroutine.
        internal static object Call(MonoBehaviour target, string methodName, object value, bool runCoroutine)
        {
            MethodInfo[] candidates = FindMethods(target.GetType(), methodName);
            MethodInfo method = candidates.FirstOrDefault(candidate => candidate.GetParameters().Length == (value == null ? 0 : 1))
                ?? candidates.FirstOrDefault(candidate => candidate.GetParameters().Length == 0)
                ?? candidates.FirstOrDefault();
            if (method == null) return null;
            object[] arguments = method.GetParameters().Length == 0 ? null : new[] { value };
            try
            {
                object result = method.Invoke(target, arguments);
                if (runCoroutine && result is IEnumerator routine) return target.StartCoroutine(routine);
                return result;
            }
            catch (TargetInvocationException exception)
            {
                Debug.LogException(exception.InnerException);
                return null;
            }
        }

        internal static bool SendMessageTo(MonoBehaviour target, string methodName, object value)
        {
            if (!HasMethod(target, methodName)) return false;
            Call(target, methodName, value, true);
            return true;
        }

        static bool IsLive(GameObject gameObject)
        {
            return !gameObject.isAsset && !gameObject.awaitingBuild && !gameObject.isDestroyed;
        }

        internal static void ComponentAdded(Component component)
        {
            if (component is MonoBehaviour behaviour) Player.behaviours.Add(behaviour);
            if (!IsLive(component.gameObject)) return;
            Placeholders.Fill(component);
            if (component is MonoBehaviour awakening && component.gameObject.activeInHierarchy) Wake(awakening);
        }

        internal static void Wake(MonoBehaviour behaviour)
        {
            if (behaviour.isDestroyed) return;
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake", null, false);
            }
            if (behaviour.enabled && !behaviour.enabledCalled && !behaviour.isDestroyed && behaviour.gameObject.activeInHierarchy)
            {
                behaviour.enabledCalled = true;
                Call(behaviour, "OnEnable", null, false);
            }
        }

        internal static void Activate(GameObject gameObject)
        {
            if (!IsLive(gameObject)) return;
            foreach (Animator animator in gameObject.GetComponents<Animator>()) animator.Enter();
            foreach (MonoBehaviour behaviour in gameObject.GetComponents<MonoBehaviour>())
            {
                if (gameObject.activeInHierarchy) Wake(behaviour);
            }
            foreach (Transform child in gameObject.transform.children.ToArray())
            {
                if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
            }
        }

        internal static void Deactivate(GameObject gameObject)
        {
            if (!IsLive(gameObject)) return;
            foreach (MonoBehaviour behaviour in gameObject.GetComponents<MonoBehaviour>())
            {
                Disable(behaviour);
                Coroutines.Stop(coroutine => coroutine.owner == behaviour);
            }
            foreach (Transform child in gameObject.transform.children.ToArray())
            {
                Deactivate(child.gameObject);
            }
        }

        static void Disable(MonoBehaviour behaviour)
        {
            if (!behaviour.enabledCalled) return;
            behaviour.enabledCalled = false;
            Call(behaviour, "OnDisable", null, false);
        }

        internal static void EnabledChanged(Behaviour changed)
        {
            if (!(changed is MonoBehaviour behaviour) || !IsLive(behaviour.gameObject) || !behaviour.gameObject.activeInHierarchy) return;
            if (behaviour.enabled) Wake(behaviour);
            else Disable(behaviour);
        }

        internal static void DestroyComponent(Component component)
        {
            if (component.isDestroyed) return;
            if (component is MonoBehaviour behaviour)
            {
                Disable(behaviour);
                if (behaviour.awoken) Call(behaviour, "OnDestroy", null, false);
                Coroutines.Stop(coroutine => coroutine.owner == behaviour);
                Invokes.Cancel(behaviour, null);
                Player.behaviours.Remove(behaviour);
            }
            component.isDestroyed = true;
            component.gameObject.components.Remove(component);
        }

        internal static void DestroyGameObject(GameObject gameObject)
        {
            if (gameObject.isDestroyed) return;
            if (gameObject.activeInHierarchy) Deactivate(gameObject);
            Transform transform = gameObject.transform;
            foreach (Component component in gameObject.components.ToArray())
            {
                if (!(component is Transform)) DestroyComponent(component);
            }
            foreach (Transform child in transform.children.ToArray())
            {
                DestroyGameObject(child.gameObject);
            }
            transform.parentTransform?.children.Remove(transform);
            transform.isDestroyed = true;
            gameObject.isDestroyed = true;
            Player.gameObjects.Remove(gameObject);
        }
    }
}
