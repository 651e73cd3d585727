/*
 * Rate-limits calls to a rankings and achievements API. Callers enqueue commands with string
 * parameters through QueueMethod. A coroutine started in Awake runs every 0.1 s of real time: it
 * first releases spent quota, then dispatches the queue head to an abstract Q method if its cost
 * fits. Each dispatch charges 1 or 2 units against a budget of 5 and records its time. That charge
 * is returned after 1.2 s, subject to the connection check. Subclasses implement the actual API
 * calls and report the connection state.
 */
#region


using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


#endregion


namespace JalvoVio.Internal.RC {
    public abstract class RankingCommandQueue : MonoBehaviour {
        /// <summary>
        /// Total quota units that may be in use at once.
        /// </summary>
        private const int MAX_QUOTES_PER_SEC = 5;
        /// <summary>
        /// Seconds of unscaled time after which a dispatched command's cost can be released.
        /// </summary>
        private const float REUSE_QUOTE_AFTER = 1.2f;

        protected enum CommandType {
            Login,
            ReportScore,
            UpdateRankings,
            ShowLeaderboards,
            ShowAchievements,
            AchievementIncrement,
            AchievementUnlock,
            AchievementReveal,
            LoadAchievements,
            UpdateRanking,
        }

        /// <summary>
        /// Pending command with up to three string parameters; unused ones are null.
        /// </summary>
        private struct MethodInfo {
            public CommandType m_type;
            public List<string> m_params;
        }

        /// <summary>
        /// Dispatched command, kept until its cost is released.
        /// </summary>
        private struct MethodInvokedInfo {
            public CommandType m_type;
            public float m_invokeTime;
        }

        protected abstract void QConnect();

        protected abstract void QSubmitScore(string leaderboardId, long scores);
        protected abstract void QShowLeaderboard(string leaderboardId);
        protected abstract void QShowLeaderboardsUI();
        protected abstract void QUpdateRankings();
        protected abstract void QUpdateRanking(string leaderboardId);

        protected abstract void QShowAchievements();
        protected abstract void QAchievementIncrement(string achievementId, int numSteps);
        protected abstract void QAchievementUnlock(string achievementId);
        protected abstract void QAchievementReveal(string achievementId);
        protected abstract void QLoadAchievements();

        protected abstract bool IsApiConnected();

        private readonly Dictionary<CommandType, int> m_quotesCost;
        private Queue<MethodInfo> m_methodQueued;
        private Queue<MethodInvokedInfo> m_invokedInfo;
        private int m_usingQuotes;

        /// <summary>
        /// Cost per command type. Every CommandType must appear here, or the dictionary lookups
        /// throw KeyNotFoundException. Score and achievement writes cost 2; the rest cost 1.
        /// </summary>
        protected RankingCommandQueue() {
            m_quotesCost = new Dictionary<CommandType, int> {
                { CommandType.Login, 1 },
                { CommandType.ReportScore, 2 },
                { CommandType.UpdateRankings, 1 },
                { CommandType.ShowLeaderboards, 1 },
                { CommandType.ShowAchievements, 1 },
                { CommandType.AchievementIncrement, 2 },
                { CommandType.AchievementUnlock, 2 },
                { CommandType.AchievementReveal, 2 },
                { CommandType.LoadAchievements, 1 },
                { CommandType.UpdateRanking, 1 }
            };
        }

        /// <summary>
        /// The queues exist only from Awake on, so QueueMethod must not run before it.
        /// </summary>
        private void Awake() {
            m_methodQueued = new Queue<MethodInfo>();
            m_invokedInfo = new Queue<MethodInvokedInfo>();
            StartCoroutine(RankingUpdate());
        }

        /// <summary>
        /// Loops for the object's lifetime. Each tick frees at most one quota entry and dispatches
        /// at most one command, then waits on the nested coroutine before the next tick.
        /// </summary>
        private IEnumerator RankingUpdate() {
            while (true) {
                CheckQuotes();

                if (m_methodQueued.Count > 0)
                    CallMethodFromQueue();

                yield return StartCoroutine(WaitForRealSeconds(.1f));
            }
        }

        /// <summary>
        /// Waits sec seconds of unscaled time, so the loop keeps running when Time.timeScale is 0.
        /// Each frame adds unscaledDeltaTime/sec until the sum reaches 1.
        /// </summary>
        private IEnumerator WaitForRealSeconds(float sec) {
            float t = 0f;
            while (t < 1.0f) {
                yield return null;
                t += Time.unscaledDeltaTime / sec;
            }
        }

        protected void OnEnable() {
        }

        protected void OnDisable() {
        }

        /// <summary>
        /// Only the oldest dispatched entry is checked, so costs are released in dispatch order.
        /// While disconnected, a non-Login entry keeps its cost unless a Login is queued, which
        /// holds back every entry queued behind it.
        /// </summary>
        private void CheckQuotes() {
            if (m_invokedInfo.Count > 0) {
                MethodInvokedInfo cInfo = m_invokedInfo.Peek();

                if (Time.unscaledTime > cInfo.m_invokeTime + REUSE_QUOTE_AFTER) {
                    // if it's a login message, it's an operation that had already connected to the api, or a login waits to reconnect
                    if (IsApiConnected() || cInfo.m_type == CommandType.Login || m_methodQueued.Any(method => method.m_type == CommandType.Login)) {
                        m_invokedInfo.Dequeue();
                        m_usingQuotes -= m_quotesCost[cInfo.m_type];
                    }
                }
            }
        }

        /// <summary>
        /// Strict FIFO: if the head does not fit, nothing later is tried this tick. For example,
        /// with 4 units in use, a ReportScore costing 2 waits, since 6 exceeds 5, until a release
        /// brings usage to 3 or less.
        /// </summary>
        private void CallMethodFromQueue() {
            MethodInfo cInfo = m_methodQueued.Peek();

            if (m_usingQuotes + m_quotesCost[cInfo.m_type] <= MAX_QUOTES_PER_SEC) {
                m_methodQueued.Dequeue();

                m_usingQuotes += m_quotesCost[cInfo.m_type];
                m_invokedInfo.Enqueue(new MethodInvokedInfo {
                    m_type = cInfo.m_type,
                    m_invokeTime = Time.unscaledTime
                });

                Debug.Log("Invoked " + cInfo.m_type + " on time " + Time.unscaledTime);

                switch (cInfo.m_type) {
                    case CommandType.Login:
                        QConnect();
                        break;

                    case CommandType.ReportScore:
                        // The score travels as text in the second parameter and is parsed back
                        // with long.Parse, which throws unless it is a decimal integer.
                        QSubmitScore(cInfo.m_params[0], long.Parse(cInfo.m_params[1]));
                        break;

                    case CommandType.ShowLeaderboards:
                        // A null first parameter means no leaderboard id, which opens the general
                        // leaderboards UI.
                        if (cInfo.m_params[0] == null)
                            QShowLeaderboardsUI();
                        else
                            QShowLeaderboard(cInfo.m_params[0]);

                        break;

                    case CommandType.UpdateRankings:
                        QUpdateRankings();
                        break;

                    case CommandType.ShowAchievements:
                        QShowAchievements();
                        break;

                    case CommandType.AchievementIncrement:
                        QAchievementIncrement(cInfo.m_params[0], int.Parse(cInfo.m_params[1]));
                        break;

                    case CommandType.AchievementReveal:
                        QAchievementReveal(cInfo.m_params[0]);
                        break;

                    case CommandType.AchievementUnlock:
                        QAchievementUnlock(cInfo.m_params[0]);
                        break;

                    case CommandType.LoadAchievements:
                        QLoadAchievements();
                        break;

                    case CommandType.UpdateRanking:
                        QUpdateRanking(cInfo.m_params[0]);
                        break;
                }
            }
        }

        /// <summary>
        /// Parameters are stored as strings in order. Numeric ones, such as a score or a step
        /// count, must be passed in param2 as decimal text.
        /// </summary>
        protected void QueueMethod(CommandType command, string param1 = null, string param2 = null, string param3 = null) {
            m_methodQueued.Enqueue(new MethodInfo {
                m_type = command,
                m_params = new List<string>() { param1, param2, param3 }
            });
        }
    }
}
