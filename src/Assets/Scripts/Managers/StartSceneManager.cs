/*
 * Runs the main menu: it shows and hides its canvas, opens the shop, settings, premium and VIP
 * pop-ups, and opens leaderboards or achievements through the ranking adapter. Init hides the
 * premium and settings pop-ups. Activate shows the canvas, animates the menu and keeps the quest
 * drawer just after the menu in sibling order. When the scene holding this object is about to
 * unload, the menu and the quest drawer are hidden.
 */
using static SelbeDor.Onboarding.Milestones;
using JalvoVio;
using UnityEngine;

    public class StartSceneManager : MonoBehaviour
    {
        private IStartSceneDirector director;

        [SerializeField] private StartMenu startMenu;
        [SerializeField] private QuestUIDrawer questDrawer;
        [SerializeField] private PremiumShopPopUp premiumShopPopUp;
        [SerializeField] private VipPopUp vipPopUp;
        [SerializeField] private SettingsPopUp settingsPopUp;

        [SerializeField] private GameObject canvas;

        private void OnEnable()
        {
            SceneLoader.OnSceneWillUnload += OnSceneWillUnload;
        }

        private void OnDisable()
        {
            SceneLoader.OnSceneWillUnload -= OnSceneWillUnload;
        }

        public void Activate()
        {
            canvas.SetActive(true);
            startMenu.DisplayAnimation();
            questDrawer.RefreshQuestInfo();

            // Either way the drawer ends right after the menu. With the drawer at 1 and the menu
            // at 3, moving the drawer to 3 shifts the menu to 2. With the menu at 2 and the drawer
            // at 5, the drawer moves to 3.
            if (questDrawer.transform.GetSiblingIndex() < startMenu.transform.GetSiblingIndex())
            {
                questDrawer.transform.SetSiblingIndex(startMenu.transform.GetSiblingIndex());
            }
            else
            {
                questDrawer.transform.SetSiblingIndex(startMenu.transform.GetSiblingIndex() + 1);
            }
        }

        public void Deactivate()
        {
            canvas.SetActive(false);
        }
        
        public void Init(IStartSceneDirector director)
        {
            this.director = director;
            startMenu.Init();

            premiumShopPopUp.Hide();
            settingsPopUp.Hide();
        }
        
        private void OnSceneWillUnload(string sceneName)
        {
            // The unload event is static and fires for any scene, so only the scene this object
            // lives in counts.
            if (sceneName == gameObject.scene.name)
            {
                startMenu.Hide();
                questDrawer.Hide();
            }
        }

        public void OnShopButtonClicked(int tab)
        {
            director.OpenShopScene(tab);
            // Moving the drawer to the first sibling draws it behind the other children while the
            // shop is open; Activate moves it back.
            questDrawer.transform.SetAsFirstSibling();
        }

        public void OnSettingsButtonClicked()
        {
            settingsPopUp.Show();
            SettingsOpened.LogEvent();
        }

        public void OnLeaderboardsButtonClicked()
        {
            // When the player is not authenticated, a native message is shown instead and no event
            // is logged.
            if (RankingCloudAdapter.Instance.p_rankingInstance.p_IsAuthenticated)
            {
                RankingCloudAdapter.Instance.p_rankingInstance.ShowLeaderboards();
                LeaderboardsOpened.LogEvent();
            }
            else
            {
                IOSNativePopUpManager.showMessage(
                    "Game Center",
                    "Failed to load leaderboards.\nPlease sign in to the Game Center in your device's settings.");
            }
        }

        public void OnAchievementsButtonClicked()
        {
            if (RankingCloudAdapter.Instance.p_rankingInstance.p_IsAuthenticated)
            {
                RankingCloudAdapter.Instance.p_rankingInstance.ShowAchievements();
                AchievementsOpened.LogEvent();
            }
            else
            {
                IOSNativePopUpManager.showMessage(
                    "Game Center",
                    "Failed to load achievements.\nPlease sign in to the Game Center in your device's settings.");
            }
        }

        public void OnPremiumShopButtonClicked()
        {
            premiumShopPopUp.Show();
            PremiumShopOpened.LogEvent();
        }

        public void OnVipButtonClicked()
        {
            vipPopUp.Show();
        }
    }
