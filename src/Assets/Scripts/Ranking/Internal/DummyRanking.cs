/*
 * Ranking service run on the device. Logging in only marks the player as authenticated and keeps a
 * PlayerPrefs flag. Submitted scores keep the higher value with a random rank, in memory and in
 * PlayerPrefs, and rank updates reload those values. Public calls go through the inherited
 * QueueMethod and come back through the overridden Q methods, gated by IsApiConnected, which is
 * the authenticated state. Showing achievements and leaderboards, and unlocking achievements, are
 * passed to GooglePlayManager.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using SA.Common.Pattern;

namespace JalvoVio.Internal.RC
{

    public class DummyRanking : RankingCommandQueue, IRanking
    {
        private bool m_isAuthenticated;

        /// <summary>
        /// A null value means there is no data yet. Init adds every configured board with null, so
        /// lookups for configured boards don't throw.
        /// </summary>
        private Dictionary<RCLeaderboard, RankingData?> m_leaderboards;
        private List<LeaderboardCfg> m_leaderboardMapping;
        private List<AchievementsCfg> m_achievementMapping;

        public bool p_IsAuthenticated { get { return m_isAuthenticated; } }
        /// <summary>
        /// Only whether the key exists matters; the stored value 1 is never read.
        /// </summary>
        public bool p_WasLoggedIn
        {
            get { return PlayerPrefs.HasKey("__SocialLogged"); }
            set
            {
                if (value)
                {
                    PlayerPrefs.SetInt("__SocialLogged", 1);
                }
                else
                {
                    PlayerPrefs.DeleteKey("__SocialLogged");
                }
            }
        }

        public string p_playerId { get { return "playerid1"; } }

        /// <summary>
        /// Must run before any other member that reads the mappings. A duplicate leaderboardEnum in
        /// the configuration makes Add throw.
        /// </summary>
        public void Init(LeaderboardCfg[] leaderboardsCfg, AchievementsCfg[] achievementsCfg)
        {
            m_leaderboardMapping = leaderboardsCfg.ToList();
            m_achievementMapping = achievementsCfg.ToList();

            m_leaderboards = new Dictionary<RCLeaderboard, RankingData?>();

            foreach (LeaderboardCfg cfg in leaderboardsCfg)
            {
                m_leaderboards.Add(cfg.leaderboardEnum, null);
            }
            
        }

        public void Login()
        {
            if (!p_IsAuthenticated)
            {
                this.QueueMethod(CommandType.Login);
            }
        }

        /// <summary>
        /// First throws InvalidOperationException when no configuration maps the leaderboard. The
        /// score is queued as a string.
        /// </summary>
        public void ReportScore(RCLeaderboard leaderboard, long score)
        {
            if (p_IsAuthenticated)
            {
                this.QueueMethod(CommandType.ReportScore, m_leaderboardMapping.First(v => v.leaderboardEnum == leaderboard).leaderboardId,
                                 score.ToString());
            }
        }

        public void ShowLeaderboards()
        {
            if (p_IsAuthenticated)
            {
                this.QueueMethod(CommandType.ShowLeaderboards);
            }
        }

        public void UpdateRankings()
        {
            if (p_IsAuthenticated)
            {
                this.QueueMethod(CommandType.UpdateRankings);
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException for a board missing from Init. Returns null for a configured
        /// board with no data yet.
        /// </summary>
        public RankingData? GetRankingData(RCLeaderboard leaderboard)
        {
            return m_leaderboards[leaderboard];
        }

        public void ShowAchievements()
        {
            if (p_IsAuthenticated)
            {
                GooglePlayManager.Instance.ShowAchievementsUI();
            }
        }

        public void AchievementUnlock(RCAchievement achievement)
        {
            if (p_IsAuthenticated)
            {
                var achievementId = m_achievementMapping.First(v => v.achievementEnum == achievement).achievementId;
                GooglePlayManager.Instance.UnlockAchievementById(achievementId);
            }
        }

        /// <summary>
        /// Both branches set the flag, mark the player as authenticated and send LoginStateChanged.
        /// Only a returning player, whose flag already existed, also queues UpdateRankings.
        /// </summary>
        protected override void QConnect()
        {
            if (!p_WasLoggedIn)
            {
                p_WasLoggedIn = true;
                m_isAuthenticated = true;
                SendMessage("LoginStateChanged", true);
            }
            else
            {
                p_WasLoggedIn = true;
                m_isAuthenticated = true;
                SendMessage("LoginStateChanged", true);
                this.QueueMethod(CommandType.UpdateRankings);
            }
        }
        private void Bridge_OnApplicationPause(bool paused)
        {
        }

        protected override void QSubmitScore(string leaderboardId, long scores)
        {
            StartCoroutine(SubmitScore(leaderboardId, scores));
        }

        private IEnumerator SubmitScore(string leaderboardId, long score)
        {
            // WaitForSeconds uses scaled time, so this pauses while Time.timeScale is 0. Example:
            // with 120 stored, submitting 100 keeps 120 and draws a new rank.
            yield return new WaitForSeconds(0.7f);
            foreach (LeaderboardCfg cfg in m_leaderboardMapping)
            {
                var idCfg = cfg.leaderboardId;
                if (leaderboardId.Equals(idCfg))
                {
                    RCLeaderboard leaderboardEnum = cfg.leaderboardEnum;
                    var currentScore = m_leaderboards[leaderboardEnum];
                    long localScore = currentScore.HasValue ? currentScore.Value.m_score : -1;
                    long scoreToSave = score > localScore ? score : localScore;

                    // Integer Range excludes the maximum, so the rank is 1 to 9.
                    int rank = UnityEngine.Random.Range(1, 10);
                    m_leaderboards[leaderboardEnum] = new RankingData(scoreToSave, rank);
                    PlayerPrefs.SetInt("rank" + idCfg, rank);
                    // PlayerPrefs stores an int. The cast keeps only the low 32 bits for scores
                    // above int.MaxValue, while memory keeps the full long.
                    PlayerPrefs.SetInt("score" + idCfg, (int)scoreToSave);
                }
            }
        }

        private void UpdateLeaderboardsScore()
        {
            this.QueueMethod(CommandType.UpdateRankings);
        }

        protected override void QShowLeaderboard(string leaderboardId)
        {
        }

        protected override void QShowLeaderboardsUI()
        {
            GooglePlayManager.Instance.ShowLeaderBoardsUI();
        }

        /// <summary>
        /// Always schedules UpdateRank. QUpdateRanking schedules it only if none is already
        /// pending.
        /// </summary>
        protected override void QUpdateRankings()
        {
            Invoke("UpdateRank", 1.5f);
        }

        private void UpdateRank()
        {
            foreach (LeaderboardCfg cfg in m_leaderboardMapping)
            {
                var idCfg = cfg.leaderboardId;
                // Only boards with a saved rank are refreshed; the others keep their current
                // value.
                if (PlayerPrefs.HasKey("rank" + idCfg))
                {
                    RCLeaderboard leaderboardEnum = cfg.leaderboardEnum;
                    int localScore = PlayerPrefs.GetInt("score" + idCfg, 0);
                    int localRank = PlayerPrefs.GetInt("rank" + idCfg, 0);
                    
                    m_leaderboards[leaderboardEnum] = new RankingData(localScore, localRank);
                }
            }
        }

        protected override void QShowAchievements()
        {
        }


        protected override void QUpdateRanking(string leaderboardId)
        {
            // The leaderboardId is ignored: every board is refreshed.
            if (!IsInvoking("UpdateRank"))
            {
                Invoke("UpdateRank", 1.5f);
            }
        }

        protected override bool IsApiConnected()
        {
            return p_IsAuthenticated;
        }

        protected override void QAchievementIncrement(string achivementId, int numSteps)
        {
            
        }

        protected override void QAchievementUnlock(string achivementId)
        {
            
        }

        protected override void QAchievementReveal(string achivementId)
        {
            
        }

        protected override void QLoadAchievements()
        {
            
        }
    }
}
