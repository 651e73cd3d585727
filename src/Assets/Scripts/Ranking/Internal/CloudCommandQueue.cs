/*
 * Base component that runs cloud commands one at a time. Subclasses put commands in a FIFO queue.
 * A coroutine checks roughly every 0.1 seconds of real time and starts at most one queued command,
 * and only when no call is pending and IsApiConnected is true. Subclasses set BlockCalls while an
 * operation runs and UnblockCalls when it ends. After the app resumes from a pause with a call
 * still pending, the block is lifted after 5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace JalvoVio.Internal.RC
{
    public abstract class CloudCommandQueue : MonoBehaviour
    {
        protected enum CommandType
        {
            StartLoadingSavedGames,
            SaveGame,
        }

        /// <summary>
        /// Dispatching doesn't set this itself. A subclass's Q method must call BlockCalls, or the
        /// next command may start on the following tick.
        /// </summary>
        protected bool IsPendingCall { get; private set; }
        private Queue<MethodInfo> m_methodQueued;

        struct MethodInfo
        {
            public CommandType m_type;
            public List<string> m_params;
        }

        #region abstract methods
        abstract protected void QStartLoadingSavedGames();
        abstract protected void QSaveGame(string saveData);
        abstract protected bool IsApiConnected();
        #endregion

        private void Awake()
        {
            m_methodQueued = new Queue<MethodInfo>();
            StartCoroutine(CloudUpdate());
        }

        private void OnApplicationPause(bool pauseStatus)
        {
            // Only on resume, and only while blocked. The delayed UnblockCalls lets the queue move
            // again even if the pending operation never reports back.
            if (!pauseStatus && IsPendingCall)
            {
                Invoke("UnblockCalls", 5.0f);
            }
        }

        IEnumerator CloudUpdate()
        {
            while (true)
            {
                if (!IsPendingCall && m_methodQueued.Count > 0 && IsApiConnected())
                {
                    CallMethodFromQueue();
                }
                // Uses unscaled time, so the queue keeps running when Time.timeScale is 0.
                yield return StartCoroutine(WaitForRealSeconds(0.1f));
            }
        }

        /// <summary>
        /// t collects the fraction of sec that has passed. Example: with sec 0.1 and frames of
        /// 0.016, it ends after 7 frames. It always waits at least one frame.
        /// </summary>
        IEnumerator WaitForRealSeconds(float sec)
        {
            float t = 0;
            while (t < 1f)
            {
                yield return null;
                t += Time.unscaledDeltaTime / sec;
            }
        }

        private void CallMethodFromQueue()
        {
            // The command is removed before it runs and is never retried.
            MethodInfo method = m_methodQueued.Dequeue();
            Debug.Log("Cloud Invoked " + method.m_type + " on time " + Time.unscaledTime);
            switch (method.m_type)
            {
                case CommandType.StartLoadingSavedGames:
                    QStartLoadingSavedGames();
                    break;
                case CommandType.SaveGame:
                    // SaveGame uses only the first parameter.
                    QSaveGame(method.m_params[0]);
                    break;
                default:
                    break;
            }
        }

        protected void BlockCalls()
        {
            IsPendingCall = true;
        }

        protected void UnblockCalls()
        {
            // Cancels a pending delayed unblock, so a leftover Invoke can't lift a later block too
            // early.
            if (IsInvoking("UnblockCalls"))
            {
                CancelInvoke("UnblockCalls");
            }
            IsPendingCall = false;
        }

        /// <summary>
        /// Always stores three parameters, with null for omitted ones. Identical commands are not
        /// merged, so each one runs.
        /// </summary>
        protected void QueueMethod(CommandType command, string param1 = null, string param2 = null, string param3 = null)
        {
            this.m_methodQueued.Enqueue(new MethodInfo()
                                        {
                                            m_type = command,
                                            m_params = new List<string>()
                                            {
                                                param1, param2, param3
                                            }
                                        });
        }
    }
}
