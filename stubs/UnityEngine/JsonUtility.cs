// Stand-in for UnityEngine.JsonUtility (the Unity engine is not here): makes or fills an object from JSON by Unity's rules (public or [SerializeField] fields, [Serializable] classes, lists, arrays, enums as numbers, AnimationCurve's m_Curve); an engine-asset field given as a string is a Resources path.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            return (T)FromJson(json, typeof(T));
        }

        public static object FromJson(string json, Type type)
        {
            object instance = Cloning.NewInstance(type);
            FromJsonOverwrite(json, instance);
            return instance;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            using (JsonDocument document = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true }))
            {
                ReadFields(document.RootElement, objectToOverwrite);
            }
        }

        static void ReadFields(JsonElement element, object target)
        {
            // A JSON root that is not an object leaves the target unchanged here, while Unity's
            // JsonUtility throws an ArgumentException saying the JSON must represent an object
            // type.
            if (element.ValueKind != JsonValueKind.Object) return;
            foreach (FieldInfo field in Cloning.SerializedFields(target.GetType()))
            {
                if (element.TryGetProperty(field.Name, out JsonElement value) && IsSerializable(field.FieldType))
                {
                    field.SetValue(target, Read(value, field.FieldType, field.GetValue(target)));
                }
            }
        }

        static bool IsSerializable(Type type)
        {
            if (typeof(Delegate).IsAssignableFrom(type) || type.IsInterface || type.IsAbstract && !typeof(Object).IsAssignableFrom(type)) return false;
            // Nested collections, such as an array of lists or a list of arrays, pass this check
            // and are read, while Unity's serializer does not serialize nested collections.
            if (type.IsArray) return IsSerializable(type.GetElementType());
            if (type.IsGenericType) return type.GetGenericTypeDefinition() == typeof(List<>) && IsSerializable(type.GetGenericArguments()[0]);
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type) || type.IsDefined(typeof(SerializableAttribute), false);
        }

        static object Read(JsonElement element, Type type, object existing)
        {
            if (element.ValueKind == JsonValueKind.Null) return type.IsValueType ? existing : null;
            if (type == typeof(string)) return element.ValueKind == JsonValueKind.String ? element.GetString() : element.GetRawText();
            if (type == typeof(bool)) return element.ValueKind == JsonValueKind.Number ? element.GetDouble() != 0 : element.GetBoolean();
            if (type.IsEnum) return Enum.ToObject(type, element.GetInt64());
            if (type.IsPrimitive) return Convert.ChangeType(element.GetDouble(), type);
            if (typeof(Object).IsAssignableFrom(type)) return element.ValueKind == JsonValueKind.String ? Resources.Load(element.GetString(), type) : null;
            if (type == typeof(AnimationCurve))
            {
                if (!element.TryGetProperty("m_Curve", out JsonElement keys)) return new AnimationCurve();
                return new AnimationCurve(keys.EnumerateArray().Select(key => new Keyframe(
                    Number(key, "time"), Number(key, "value"), Number(key, "inSlope"), Number(key, "outSlope"))).ToArray());
            }
            if (type.IsArray || type.IsGenericType)
            {
                Type elementType = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                List<object> items = element.EnumerateArray().Select(item => Read(item, elementType, null)).ToList();
                if (type.IsArray)
                {
                    Array array = Array.CreateInstance(elementType, items.Count);
                    for (int index = 0; index < items.Count; index++) array.SetValue(items[index], index);
                    return array;
                }
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in items) list.Add(item);
                return list;
            }
            object instance = existing ?? Cloning.NewInstance(type);
            ReadFields(element, instance);
            return instance;
        }

        static float Number(JsonElement element, string name)
        {
            return element.TryGetProperty(name, out JsonElement value) ? (float)value.GetDouble() : 0f;
        }
    }
}
