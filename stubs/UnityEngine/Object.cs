// Stand-in for UnityEngine.Object (the Unity engine is not here): name, identity, destroyed-equals-null, Destroy, Instantiate, FindObjectOfType(s).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int nextInstanceId = 1;
        /// <summary>
        /// Ids here count up from 1 in creation order, so every one is positive, unlike Unity,
        /// where objects created at runtime get negative ids.
        /// </summary>
        readonly int instanceId = nextInstanceId++;
        string objectName = "";
        internal bool isDestroyed;

        public string name
        {
            get { return this is Component component ? component.gameObject.objectName : objectName; }
            set
            {
                if (this is Component component) component.gameObject.objectName = value;
                else objectName = value;
            }
        }

        public int GetInstanceID()
        {
            return instanceId;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object other)
        {
            return other is Object otherObject ? this == otherObject : other == null && !this;
        }

        public override int GetHashCode()
        {
            return instanceId;
        }

        public static implicit operator bool(Object existing)
        {
            return !ReferenceEquals(existing, null) && !existing.isDestroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aIsNull = !a;
            bool bIsNull = !b;
            if (aIsNull || bIsNull) return aIsNull && bIsNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static void Destroy(Object target)
        {
            Destroy(target, 0f);
        }

        public static void Destroy(Object target, float delay)
        {
            if (!target) return;
            Player.ScheduleDestroy(target, delay);
        }

        public static void DestroyImmediate(Object target)
        {
            Player.DestroyNow(target);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject gameObject = target as GameObject ?? (target as Component)?.gameObject;
            if (gameObject == null) return;
            gameObject.transform.root.gameObject.ownScene = Player.DontDestroyOnLoadScene;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloning.Instantiate(original, null, false);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Cloning.Instantiate(original, parent, false);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Cloning.Instantiate(original, parent, worldPositionStays);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectsOfType(typeof(T)).FirstOrDefault();
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            return Player.FindObjects(type, false);
        }
    }
}
