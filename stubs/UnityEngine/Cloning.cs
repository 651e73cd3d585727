// Stand-in for Unity's Instantiate (the Unity engine is not here): deep-copies a GameObject hierarchy and its components' serialized fields, pointing references inside it at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Cloning
    {
        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is ScriptableObject asset)
            {
                ScriptableObject copy = (ScriptableObject)Activator.CreateInstance(asset.GetType(), true);
                CopyFields(asset, copy, new Dictionary<Object, Object>());
                copy.name = asset.name + "(Clone)";
                return copy;
            }
            if (!(original is GameObject) && !(original is Component)) throw new ArgumentException("Cannot instantiate " + original.GetType().Name);
            GameObject sourceRoot = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<GameObject> made = new List<GameObject>();
            bool owningWake = !Player.IsBuilding;
            GameObject root = CloneHierarchy(sourceRoot.transform, map, made, owningWake);
            root.name = sourceRoot.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToArray())
            {
                if (pair.Key is Component sourceComponent && !(sourceComponent is Transform)) CopyFields(sourceComponent, pair.Value, map);
                if (pair.Key is Behaviour sourceBehaviour) ((Behaviour)pair.Value).enabled = sourceBehaviour.enabled;
            }
            if (parent != null) root.transform.SetParent(parent, worldPositionStays);
            if (owningWake) Player.EndBuild(made, true);
            return map[original];
        }

        static GameObject CloneHierarchy(Transform source, Dictionary<Object, Object> map, List<GameObject> made, bool owningWake)
        {
            GameObject sourceObject = source.gameObject;
            GameObject copy = new GameObject(sourceObject.name);
            if (owningWake) copy.awaitingBuild = true;
            made.Add(copy);
            copy.tag = sourceObject.tag;
            if (source is RectTransform) copy.AddComponent<RectTransform>();
            copy.transform.CopyPlacementFrom(source);
            if (!sourceObject.activeSelf) copy.SetActive(false);
            map[sourceObject] = copy;
            map[source] = copy.transform;
            foreach (Component component in sourceObject.components)
            {
                if (component is Transform) continue;
                Component componentCopy = (Component)Activator.CreateInstance(component.GetType(), true);
                copy.AttachComponent(componentCopy);
                Lifecycle.ComponentAdded(componentCopy);
                map[component] = componentCopy;
            }
            foreach (Transform child in source.children)
            {
                CloneHierarchy(child, map, made, owningWake).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        // Fields Unity would serialize: public or [SerializeField], not static, const or [NonSerialized]; for the engine's own stand-ins, all their state.
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type current = type; current != null && current != typeof(MonoBehaviour) && current != typeof(Behaviour) && current != typeof(Component) && current != typeof(ScriptableObject) && current != typeof(Object) && current != typeof(object); current = current.BaseType)
            {
                bool isEngineType = current.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo field in current.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsDefined(typeof(NonSerializedAttribute)) || field.IsInitOnly && !isEngineType || field.IsDefined(typeof(CompilerGeneratedAttribute)) && !isEngineType) continue;
                    if (isEngineType || field.IsPublic || field.IsDefined(typeof(SerializeField))) yield return field;
                }
            }
        }

        // As Unity's serializer: through the parameterless constructor when there is one, else without any.
        internal static object NewInstance(Type type)
        {
            bool hasDefaultConstructor = type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
            return hasDefaultConstructor ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
        }

        internal static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo field in SerializedFields(source.GetType()))
            {
                if (!CanCopy(field.FieldType)) continue;
                field.SetValue(target, CopyValue(field.GetValue(source), map));
            }
        }

        static bool CanCopy(Type type)
        {
            if (typeof(Delegate).IsAssignableFrom(type)) return false;
            if (type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type) || typeof(UnityEventBase).IsAssignableFrom(type)) return true;
            if (type.IsArray) return CanCopy(type.GetElementType());
            // Dictionaries are copied too, but Unity does not serialize them, so in Unity a clone
            // keeps only what the field initializer made.
            if (type.IsGenericType && (type.GetGenericTypeDefinition() == typeof(List<>) || type.GetGenericTypeDefinition() == typeof(Dictionary<,>))) return type.GetGenericArguments().All(CanCopy);
            return type.IsDefined(typeof(SerializableAttribute), false) && !type.IsInterface && !type.IsAbstract;
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                // Null stays null; Unity's serializer gives a null field of a [Serializable] class
                // type a new empty instance instead.
                case null:
                    return null;
                case Object unityObject:
                    return map.TryGetValue(unityObject, out Object mapped) ? mapped : unityObject;
                case string _:
                    return value;
                case UnityEventBase unityEvent:
                    return unityEvent.CloneWith(target => target is Object unityTarget && map.TryGetValue(unityTarget, out Object mappedTarget) ? mappedTarget : target);
                case Array array:
                    Array arrayCopy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int index = 0; index < array.Length; index++) arrayCopy.SetValue(CopyValue(array.GetValue(index), map), index);
                    return arrayCopy;
                case IList list:
                    IList listCopy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) listCopy.Add(CopyValue(item, map));
                    return listCopy;
                case IDictionary dictionary:
                    IDictionary dictionaryCopy = (IDictionary)Activator.CreateInstance(value.GetType());
                    foreach (DictionaryEntry entry in dictionary) dictionaryCopy.Add(CopyValue(entry.Key, map), CopyValue(entry.Value, map));
                    return dictionaryCopy;
            }
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum) return value;
            if (!CanCopy(type)) return value;
            object copy = type.IsValueType ? value : NewInstance(type);
            CopyFields(value, copy, map);
            return copy;
        }
    }
}
