// Stand-in for the content of Unity scenes and prefabs that no one committed (the Unity engine is not here): empty engine-typed serialized fields get a blank child holding that component.
using System;
using System.Reflection;

namespace UnityEngine
{
    internal static class Placeholders
    {
        internal static void Fill(Component component)
        {
            for (Type type = component.GetType(); type != null && type.Assembly != typeof(Object).Assembly; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsDefined(typeof(NonSerializedAttribute)) || field.IsInitOnly || !(field.IsPublic || field.IsDefined(typeof(SerializeField))) || !IsPlaceholderType(field.FieldType)) continue;
                    if ((Object)field.GetValue(component)) continue;
                    // Unity leaves an unassigned serialized reference empty, so reading it gives
                    // null; this stub makes a new child named after the field and assigns it, or
                    // the matching component on that child.
                    GameObject child = new GameObject(field.Name);
                    child.transform.SetParent(component.transform, false);
                    Object made = field.FieldType == typeof(GameObject) ? child : (Object)child.transform;
                    if (typeof(Component).IsAssignableFrom(field.FieldType)) made = child.GetComponent(field.FieldType) ?? child.AddComponent(field.FieldType);
                    field.SetValue(component, made);
                }
            }
        }

        static bool IsPlaceholderType(Type type)
        {
            if (type == typeof(GameObject)) return true;
            return typeof(Component).IsAssignableFrom(type) && type.Assembly == typeof(Object).Assembly && !type.IsAbstract
                && type != typeof(Component) && type != typeof(Behaviour) && type != typeof(MonoBehaviour);
        }
    }
}
