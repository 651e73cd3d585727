/*
 * Singleton that wires the social and cloud-save layer together. It exposes static events for
 * login, cloud loading and saving, and holds leaderboard and achievement configurations for each
 * platform. Awake adds a DummyRanking and a GoogleSaveGame component to the same GameObject, and
 * Start initializes the ranking with the Android configurations. Private relay methods raise the
 * static events only when they have subscribers. The first positive login triggers the save-game
 * component's InternalInit.
 */
using System;
using JalvoVio.Internal.RC;

using SA.Common.Pattern;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace JalvoVio
{
    public class RankingCloudAdapter : Singleton<RankingCloudAdapter>
    {
        /// <summary>
        /// These events are static, so handlers stay attached across instances until they are
        /// removed.
        /// </summary>
        public static Action<bool> OnCloudInterfaceInitialized;
        public static Action<string> OnSavedGameSuccessfullyLoaded;
        public static Action OnSavedGameLoadFailed;
        public static Action<bool> OnSavingGameFinished;
        public static Action<string> OnIOSCloudSaveExternallyUpdated;
        public static Action<bool> OnAuthenticationChanged;

        public LeaderboardCfg[] m_ANDROIDLeaderboardCfg;
        public LeaderboardCfg[] m_IOSLeaderboardCfg;

        public AchievementsCfg[] m_ANDROIDAchievementsCfg;
        public AchievementsCfg[] m_IOSAchievementsCfg;

        public ISavedGames p_saveGameInstance { get; set; }


        /// <summary>
        /// Makes InternalInit run only once per component, on the first true login.
        /// </summary>
        private bool firstLogin = true;

        /// <summary>
        /// The handler is added in OnEnable and removed in OnDisable. Because the event is static,
        /// this keeps a disabled or destroyed instance from still receiving calls, and keeps
        /// re-enabling from adding it twice.
        /// </summary>
        private void OnEnable()
        {
            OnAuthenticationChanged += GooglePlayLoggedInInternal;
        }

        private void OnDisable()
        {
            OnAuthenticationChanged -= GooglePlayLoggedInInternal;
        }

        private void GooglePlayLoggedInInternal(bool isLoggedIn)
        {
            if (firstLogin && isLoggedIn)
            {
                p_saveGameInstance.InternalInit();
                firstLogin = false;
            }
        }

        void SavedGameLoadFailed() { if (OnSavedGameLoadFailed != null) { OnSavedGameLoadFailed(); } }
        void SavedGameSuccessfullyLoaded(string gamestate) { if (OnSavedGameSuccessfullyLoaded != null) { OnSavedGameSuccessfullyLoaded(gamestate); } }
        void IOSCloudSaveExternallyUpdated(string gamestate) { if (OnIOSCloudSaveExternallyUpdated != null) { OnIOSCloudSaveExternallyUpdated(gamestate); } }
        void CloudInterfaceInitialized(bool withSuccess) { if (OnCloudInterfaceInitialized != null) { OnCloudInterfaceInitialized(withSuccess); } }
        void SavingGameFinished(bool isSuccess) { if (OnSavingGameFinished != null) { OnSavingGameFinished(isSuccess); } }
        public IRanking p_rankingInstance { get; set; }

        /// <summary>
        /// DummyRanking calls this through SendMessage("LoginStateChanged", true), which reaches it
        /// because both components share one GameObject.
        /// </summary>
        void LoginStateChanged(bool isLoggedIn) { if (OnAuthenticationChanged != null) { OnAuthenticationChanged(isLoggedIn); } }

        private void Awake()
        {
            base.Awake();
            GooglePlayConnection connection = GooglePlayConnection.Instance;
            // Both components go on this GameObject; that is what lets DummyRanking's SendMessage
            // calls reach the relay methods here.
            p_rankingInstance = gameObject.AddComponent<DummyRanking>();
            p_saveGameInstance = gameObject.AddComponent<GoogleSaveGame>();
        }

        private void Start()
        {
            // Runs after Awake, so p_rankingInstance exists. Only the Android arrays are passed.
            p_rankingInstance.Init(m_ANDROIDLeaderboardCfg, m_ANDROIDAchievementsCfg);
        }
    }
}
