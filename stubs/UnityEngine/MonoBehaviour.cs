// Stand-in for UnityEngine.MonoBehaviour (the Unity engine is not here): a game script; its messages are called by name by the Player loop, plus coroutines and Invoke.
using System.Collections;
using System.Linq;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool enabledCalled;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Coroutines.Start(this, routine, null);
        }

        /// <summary>
        /// Unity's MonoBehaviour also offers StartCoroutine(string, object) to pass one argument;
        /// this stub has only the name form, so the method is called with no value.
        /// </summary>
        public Coroutine StartCoroutine(string methodName)
        {
            object routine = Lifecycle.Call(this, methodName, null, false);
            if (!(routine is IEnumerator enumerator))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Coroutines.Start(this, enumerator, methodName);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.finished = true;
        }

        public void StopCoroutine(string methodName)
        {
            Coroutines.Stop(coroutine => coroutine.owner == this && coroutine.methodName == methodName);
        }

        public void StopAllCoroutines()
        {
            Coroutines.Stop(coroutine => coroutine.owner == this);
        }

        public void Invoke(string methodName, float time)
        {
            Invokes.Add(this, methodName, time);
        }

        public void CancelInvoke(string methodName)
        {
            Invokes.Cancel(this, methodName);
        }

        public bool IsInvoking(string methodName)
        {
            return Invokes.IsInvoking(this, methodName);
        }
    }
}
