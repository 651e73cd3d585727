// The scenes and prefabs of the game as the Unity editor would have saved them (none was committed): each builder
// makes the GameObjects with the game's components and sets the serialized values and references the scripts read.
// Engine-typed fields left empty get blank placeholders from the engine stand-in.
using System.Collections.Generic;
using System.Linq;
using JalvoVio;
using UnityEngine;
using UnityEngine.Audio;

public static partial class Scenes
{
    /// <summary>
    /// The eight scene names map to their builders. The prefab keys are the Resources paths that
    /// DirectorScene loads, so they are registered here, before GameHost.Start loads that scene.
    /// </summary>
    public static void Register()
    {
        Player.RegisterScene("DirectorScene", DirectorScene);
        Player.RegisterScene("StartScene", StartScene);
        Player.RegisterScene("GameScene", GameScene);
        Player.RegisterScene("ShopScene", ShopScene);
        Player.RegisterScene("CrossPromotionScene", CrossPromotionScene);
        Player.RegisterScene("ContinueScene", ContinueScene);
        Player.RegisterScene("ResultScene", ResultScene);
        Player.RegisterScene("OfferScene", OfferScene);
        Player.RegisterPrefab("SoundGroup", () => Build.Object("SoundGroup").AddComponent<AudioSource>().gameObject);
        Player.RegisterPrefab("InAppManager_UnityIAP", () => Build.Object("InAppManager_UnityIAP").AddComponent<InAppManager_UnityIAP>().gameObject);
        Player.RegisterPrefab("InAppManager_Dummy", () => Build.Object("InAppManager_Dummy").AddComponent<InAppManager_Dummy>().gameObject);
        Player.RegisterPrefab("InAppLoading", () => Build.Object("InAppLoading"));
        Player.RegisterPrefab("InAppResultPopup", InAppResultPopup);
        RegisterGamePrefabs();
        RegisterShopPrefabs();
        RegisterOfferPrefabs();
    }

    private static void DirectorScene()
    {
        // The persistent services, in the order their Awake needs them.
        GameObject director = Build.Object("ScenesDirector");
        // This object also receives ScenesDirector at the end of the method, once the canvas
        // holding its loading screen exists.
        director.AddComponent<ALROREN.MicroAnalytics.MicroAnalytics>();
        GameObject playerData = Build.Object("PlayerDataSystem");
        Build.Add<PlayerDataSystemBuilder>(playerData);
        Build.Add<PlayerDataSaver>(playerData);
        Build.Add<PlayerDataCloudUploader>(playerData);
        Build.Add<PlayerDataCloudBridge>(playerData);

        GameObject tagManager = Build.Object("GoogleTagManager");
        // GoogleTagEditorMode gets its values before GoogleTagManagerPlugin is added to the same
        // object.
        Build.Add<GoogleTagEditorMode>(tagManager, "editorValues", GtmEditorValues.Create());
        Build.Add<GoogleTagManagerPlugin>(tagManager);
        Build.Object("AdAdapter").AddComponent<AdAdapter>();
        // The achievement config is JSON with eight entries, enums 0 to 7. Each ID is
        // "achievement_" plus the RCAchievement name for that number. A number with no named
        // member prints as the number itself.
        Build.Add<RankingCloudAdapter>(Build.Object("RankingCloudAdapter"),
            "m_ANDROIDLeaderboardCfg", "[{\"leaderboardEnum\":0,\"leaderboardId\":\"leaderboard_highscore\"},{\"leaderboardEnum\":1,\"leaderboardId\":\"leaderboard_totalscore\"}]",
            "m_ANDROIDAchievementsCfg", "[" + string.Join(",", Enumerable.Range(0, 8).Select(i => "{\"achievementEnum\":" + i + ",\"achievementId\":\"achievement_" + (RCAchievement)i + "\"}")) + "]");
        Build.Add<LocalNotificationAdapter>(Build.Object("LocalNotificationAdapter"),
            "notificationTitle", "Bubblegum Hero",
            "freeGiftNotifivationText", "Your free gift is waiting!",
            "newQuestsNotificationText", "New quests are ready!");
        Build.Object("ExperimentsManager").AddComponent<FenleZa.ExperimentsManager>();
        Build.Object("WorldUnlockedTracker").AddComponent<WorldUnlockedTracker>();
        Build.Object("PermissionRequester").AddComponent<PermissionRequester>();
        Build.Add<CrossPromoAdsDownloader>(Build.Object("CrossPromoAdsDownloader"), "gameName", "BubblegumHero");
        // The AudioSource is added before MicrophoneInput on the same object.
        Build.Add<AudioSource>(Build.Object("MicrophoneInput")).gameObject.AddComponent<MicrophoneInput>();

        GameObject canvas = Build.Object("DirectorCanvas");
        // The two in-app components are taken from the loaded prefab objects, which come from the
        // builders registered in Register.
        Build.Add<InAppManager>(Build.Object("InAppManager"),
            "ui", Build.Add<InAppManagerUI>(Build.Object("InAppManagerUI", canvas),
                "loadingPrefab", Resources.Load<GameObject>("InAppLoading"),
                "resultPopupPrefab", Resources.Load<GameObject>("InAppResultPopup")),
            "unityIAP", Resources.Load<GameObject>("InAppManager_UnityIAP").GetComponent<InAppManager_UnityIAP>(),
            "dummy", Resources.Load<GameObject>("InAppManager_Dummy").GetComponent<InAppManager_Dummy>());

        GameObject quests = Build.Object("QuestManager");
        // Each quest is a child of QuestManager. Onboarding quests use IDs 0 and 1, and the others
        // use 10 to 21.
        Build.Add<QuestManager>(quests,
            "factory", Build.Add<QuestFactory>(quests,
                "onboardingQuests", new List<QuestInstanceInfo>
                {
                    Quest<PlayGamesQuest>(quests, 0, "{\"possibleMaxProgresses\":[3]}"),
                    Quest<BlowBaloonsQuest>(quests, 1, "{\"possibleMaxProgresses\":[5],\"inOneGame\":true}"),
                },
                "questInstanceInfos", new List<QuestInstanceInfo>
                {
                    Quest<ScoreTotalQuest>(quests, 10, "{\"possibleMaxProgresses\":[100,200]}"),
                    Quest<ScoreBetweenQuest>(quests, 11, "{\"possibleMaxProgresses\":[2],\"inRow\":false,\"fromScorePercentage\":50,\"toScorePercentage\":80}"),
                    Quest<ScoreExactlyQuest>(quests, 12, "{\"possibleMaxProgresses\":[1],\"inRow\":false,\"scorePercentage\":50}"),
                    Quest<ScoreAtLeastQuest>(quests, 13, "{\"possibleMaxProgresses\":[2],\"inRow\":true,\"minScorePercentage\":40,\"maxScorePercentage\":70}"),
                    Quest<PlayGamesQuest>(quests, 14, "{\"possibleMaxProgresses\":[3,5]}"),
                    Quest<PerformComboQuest>(quests, 15, "{\"possibleMaxProgresses\":[3,4]}"),
                    Quest<BlowBaloonsQuest>(quests, 16, "{\"possibleMaxProgresses\":[10,15],\"inOneGame\":true}"),
                    Quest<BlowBaloonsExactlyQuest>(quests, 17, "{\"possibleMaxProgresses\":[5],\"inOneGame\":true}"),
                    Quest<CollectCoinsQuest>(quests, 18, "{\"possibleMaxProgresses\":[20,50],\"inOneGame\":false,\"granulation\":5}"),
                    Quest<PerformNormalQuest>(quests, 19, "{\"possibleMaxProgresses\":[5],\"inOneGame\":true}"),
                    Quest<PerformPerfectQuest>(quests, 20, "{\"possibleMaxProgresses\":[3,5],\"inOneGame\":false}"),
                    Quest<PerformPerfectExactlyQuest>(quests, 21, "{\"possibleMaxProgresses\":[2],\"inOneGame\":true}"),
                }),
            "uiManager", Build.Add<QuestUIManager>(quests));

        GameObject freeGift = Build.Object("FreeGift", canvas);
        GiftPopUp giftPopUp = Build.Child<GiftPopUp>(canvas, "GiftPopUp");
        // GiftPopUp and FreeGift refer to each other. The popup is created first, FreeGift is
        // added with it, and then the popup's fields are set. The Open animation has length 1.5.
        Build.Set(giftPopUp, "freeGift", Build.Add<FreeGift>(freeGift, "giftPopUp", giftPopUp),
            "openGiftAnim", Animator(giftPopUp.gameObject, ("Open", 1.5f)),
            "flyingCoins", Build.Child<FlyingCoinsUI>(giftPopUp.gameObject, "FlyingCoins", "coinsPool", CoinsPool(giftPopUp.gameObject)));

        GameObject sound = Build.Object("SoundManager");
        Build.Add<SoundManager>(sound, "player", Build.Add<SoundPlayer>(Build.Object("SoundPlayer", sound),
            "mixerGroupSFX", Resources.Load<AudioMixerGroup>("Mixer/SFX"),
            "mixerGroupMusic", Resources.Load<AudioMixerGroup>("Mixer/Music"),
            "soundGroups", SoundGroups(),
            "soundGroupPrefab", Resources.Load<GameObject>("SoundGroup").transform));

        // The SceneLoader is added to the director object itself, and the loading screen goes on
        // the canvas.
        Build.Add<ScenesDirector>(director,
            "sceneLoader", Build.Add<SceneLoader>(director),
            "scenesLoadingScreen", Build.Child<ScenesLoadingScreen>(canvas, "ScenesLoadingScreen"));
    }

    private static GameObject InAppResultPopup()
    {
        GameObject popup = Build.Object("InAppResultPopup");
        Build.Add<InAppResultPopupUI>(popup,
            "successObjects", new List<GameObject> { Build.Object("ThankYou", popup) },
            "failureObjects", new List<GameObject> { Build.Object("Sorry", popup) });
        return popup;
    }

    private static void CrossPromotionScene()
    {
        GameObject canvas = Build.Object("CrossPromotionCanvas");
        CrossPromotionManager crossPromotion = Build.Child<CrossPromotionManager>(canvas, "CrossPromotionManager");
        Build.Child<FullScreenCrossPromotionManager>(canvas, "FullScreenAd", "customAdsManager", crossPromotion).gameObject.AddComponent<CanvasGroup>();
        Build.Add<CrossPromotionSceneInitializer>(Build.Object("CrossPromotionSceneInitializer"),
            "manager", Build.Child<CrossPromotionSceneManager>(canvas, "CrossPromotionSceneManager", "crossPromotionManager", crossPromotion));
    }

    /// <summary>
    /// The child is named type plus ID, as in "ScoreTotalQuest10", and the JSON overwrites its
    /// serialized fields. The info gets ID_p and Enabled_p from JSON, and Prefab_p points at that
    /// scene object.
    /// </summary>
    private static QuestInstanceInfo Quest<T>(GameObject parent, int id, string json) where T : BaseQuest
    {
        T quest = Build.Child<T>(parent, typeof(T).Name + id);
        JsonUtility.FromJsonOverwrite(json, quest);
        QuestInstanceInfo info = Build.Value<QuestInstanceInfo>("{\"ID_p\":" + id + ",\"Enabled_p\":true}");
        Build.Set(info, "Prefab_p", quest.gameObject);
        return info;
    }

    /// <summary>
    /// One group is made per SoundType value. MusicMenu and GameplayBG are music and do not allow
    /// overlapping, while every other type allows it, and all use volume 0.5. The type goes into
    /// the JSON as its int value.
    /// </summary>
    private static List<SoundPlayer.SoundGroup> SoundGroups()
    {
        var groups = new List<SoundPlayer.SoundGroup>();
        foreach (SoundType type in System.Enum.GetValues(typeof(SoundType)))
        {
            bool isMusic = type == SoundType.MusicMenu || type == SoundType.GameplayBG;
            groups.Add(Build.Value<SoundPlayer.SoundGroup>("{\"type\":" + (int)type + ",\"isMusic\":" + (isMusic ? "true" : "false") + ",\"allowOverlapping\":" + (isMusic ? "false" : "true") + ",\"volume\":0.5}"));
        }
        return groups;
    }

    /// <summary>The images FlyingCoinsUI flies, hidden until used.</summary>
    private static UnityEngine.UI.Image[] CoinsPool(GameObject parent)
    {
        // Ten inactive objects, FlyingCoin0 to FlyingCoin9, each carry one Image.
        return Enumerable.Range(0, 10).Select(i => Build.Object("FlyingCoin" + i, parent, false).AddComponent<UnityEngine.UI.Image>()).ToArray();
    }

    /// <summary>An Animator with the states its scripts play, each lasting its length, with the methods its clips call.</summary>
    public static Animator Animator(GameObject gameObject, params (string state, float length)[] states)
    {
        // An existing Animator is reused, so a later AddState on the same object, as ResultScene
        // does, adds to the one component.
        Animator animator = gameObject.GetComponent<Animator>() ?? gameObject.AddComponent<Animator>();
        foreach ((string state, float length) in states)
        {
            animator.AddState(state, length);
        }
        return animator;
    }
}
