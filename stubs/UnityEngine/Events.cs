// Stand-in for UnityEngine.Events (the Unity engine is not here): UnityEvent and UnityAction, keeping listeners in order and calling them on Invoke.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public abstract class UnityEventBase
    {
        internal List<Delegate> listeners = new List<Delegate>();

        // For Instantiate: a copy whose listeners on objects inside the cloned hierarchy point at the clones, as Unity's persistent calls do.
        internal UnityEventBase CloneWith(Func<object, object> remapTarget)
        {
            UnityEventBase copy = (UnityEventBase)MemberwiseClone();
            // Every listener is copied, including those added by AddListener, whereas Unity's
            // Instantiate copies only persistent calls.
            copy.listeners = listeners.Select(listener =>
            {
                object target = remapTarget(listener.Target);
                return target == listener.Target ? listener : Delegate.CreateDelegate(listener.GetType(), target, listener.Method);
            }).ToList();
            return copy;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction listener in listeners.ToArray()) listener();
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> listener in listeners.ToArray()) listener(arg0);
        }
    }
}
