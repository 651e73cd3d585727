/*
 * Runs the app's additive scenes. On launch it records run data, then either shows a
 * cross-promotion scene or loads the start, game and shop scenes together behind a loading screen.
 * Each scene's initializer announces itself through a static OnEnter event. The director
 * subscribes just before loading, unsubscribes inside the handler so it runs once, and passes
 * itself in through Init. Scenes call back through the director interfaces. The start, shop and
 * game references cached on the first load serve every later transition.
 */
using System;
using UnityEngine;
using JalvoVio;

public class ScenesDirector : MonoBehaviour, IStartSceneDirector, IShopSceneDirector, IGameSceneDirector, IResultSceneDirector, IOfferSceneDirector, IContinueSceneDirector, ICrossPromotionSceneDirector
{
    [SerializeField]
    private SceneLoader sceneLoader;

    [SerializeField]
    private ScenesLoadingScreen scenesLoadingScreen;

    private IGameplayManagementFromScenesDirector gameplayManagement;
    private IGameplayStateProvider gameplayStateProvider;
    private int shopTab;
    private int gumMachineWorldID = -1;
    private ShopSceneInitializer shopSceneInitializer;
    private StartSceneInitializer startSceneInitializer;

    private void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        GetComponent<ALROREN.MicroAnalytics.MicroAnalytics>().Init();
        // The count rises before OpenFirstScenes reads it, so the very first launch sees 1.
        DeviceData.TotalAppRunTimes++;
        DeviceData.InstallTime = DateTime.Now;
        DeviceData.AppStartedTime = DateTime.Now;
        Singleton<RankingCloudAdapter>.Instance.p_rankingInstance.Login();
        OpenFirstScenes();
    }

    private void OpenFirstScenes()
    {
        bool isRetention = DeviceData.TotalAppRunTimes > 1;
        // Any one condition skips cross-promotion; e.g. a third launch with promo enabled, debug
        // off and ads present shows it, a first launch never does.
        bool skip = DBs.BuildSettingsDB.CrosspromotionDebugMode || !GTMParameters.EnableCrossPromoAds || !isRetention || StoredDataHelper.HasNoAds();

        if (skip)
            OpenStartAndGameScene(null);
        else
            OpenCrossPromotionScene();
    }

    private void OpenCrossPromotionScene()
    {
        // Subscribe before loading so OnEnter is caught; the handler removes itself so a later
        // load isn't handled twice.
        CrossPromotionSceneInitializer.OnEnter += OnCrossPromotionSceneOpened;
        sceneLoader.LoadSceneAdditive(SceneNames.CROSS_PROMOTION_SCENE, 0f);
    }

    private void OnCrossPromotionSceneOpened(CrossPromotionSceneInitializer crossPromotionSceneInitializer)
    {
        CrossPromotionSceneInitializer.OnEnter -= OnCrossPromotionSceneOpened;
        crossPromotionSceneInitializer.Init(this);
    }

    /// <summary>
    /// Starts three async loads at once; the shop is loaded now but only shown later, and the
    /// loading screen receives afterScenesLoaded with the three load handles.
    /// </summary>
    private void OpenStartAndGameScene(Action afterScenesLoaded)
    {
        // Start scene
        StartSceneInitializer.OnEnter += OnStartSceneOpenedFromDirector;
        SceneLoader.CorData startSceneLoad = sceneLoader.LoadSceneAdditiveAsync(SceneNames.START_SCENE);

        // Game scene
        GameSceneInitializer.OnEnter += OnGameSceneOpenedFromDirector;
        SceneLoader.CorData gameSceneLoad = sceneLoader.LoadSceneAdditiveAsync(SceneNames.GAME_SCENE);

        // Shop scene
        ShopSceneInitializer.OnEnter += OnShopSceneOpenedFromStartScene;
        SceneLoader.CorData shopSceneLoad = sceneLoader.LoadSceneAdditiveAsync(SceneNames.SHOP_SCENE);

        // Loading screen
        scenesLoadingScreen.LoadScenes(afterScenesLoaded, startSceneLoad, gameSceneLoad, shopSceneLoad);
    }

    private void OnStartSceneOpenedFromDirector(StartSceneInitializer startSceneInitializer)
    {
        StartSceneInitializer.OnEnter -= OnStartSceneOpenedFromDirector;
        startSceneInitializer.Init(this);
        // The start scene is activated as soon as it enters, unlike the shop, which is only
        // initialised.
        startSceneInitializer.Activate(0f);
        this.startSceneInitializer = startSceneInitializer;
    }

    private void OnGameSceneOpenedFromDirector(GameSceneInitializer gameSceneInitializer)
    {
        GameSceneInitializer.OnEnter -= OnGameSceneOpenedFromDirector;
        gameSceneInitializer.Init(this);
        // Caches the gameplay control and state interfaces used by the game, result, continue and
        // offer transitions; before this runs they are null.
        gameplayManagement = gameSceneInitializer.GetGameplayManagementFromScenesDirector();
        gameplayStateProvider = gameSceneInitializer.GetGameplayStateProvider();
    }

    private void OnShopSceneOpenedFromStartScene(ShopSceneInitializer shopSceneInitializer)
    {
        ShopSceneInitializer.OnEnter -= OnShopSceneOpenedFromStartScene;
        shopSceneInitializer.Init(this);
        this.shopSceneInitializer = shopSceneInitializer;
    }

    #region IStartSceneDirector Implementation

    /// <summary>
    /// Announces and deactivates the start scene, then re-initialises the already loaded shop with
    /// the requested tab and activates it.
    /// </summary>
    void IStartSceneDirector.OpenShopScene(int shopTab)
    {
        this.shopTab = shopTab;

        SceneLoader.OnSceneWillUnload.Invoke(SceneNames.START_SCENE);
        startSceneInitializer.Deactivate(1f);

        shopSceneInitializer.Init(this, shopTab);
        shopSceneInitializer.Activate(0.225f);
    }

    #endregion

    #region IShopSceneDirector Implementation

    void IShopSceneDirector.BackToStartScene()
    {
        SceneLoader.OnSceneWillUnload.Invoke(SceneNames.SHOP_SCENE);
        shopSceneInitializer.Deactivate(0.35f);

        startSceneInitializer.Init(this);
        startSceneInitializer.Activate(0f);
    }

    #endregion

    #region IGameSceneDirector Implementation

    void IGameSceneDirector.OpenGame()
    {
        // Ignored until the game scene has entered and set gameplayManagement.
        if (gameplayManagement != null)
        {
            SceneLoader.OnSceneWillUnload.Invoke(SceneNames.START_SCENE);
            startSceneInitializer.Deactivate(1f);
            gameplayManagement.OpenGame();
        }
    }

    void IGameSceneDirector.OpenResultScene()
    {
        // The result scene is loaded fresh each time; its handler passes the current gameplay
        // state and true, marking arrival straight from gameplay.
        ResultSceneInitializer.OnEnter += OnResultSceneOpenedFromGameScene;
        sceneLoader.LoadSceneAdditive(SceneNames.RESULT_SCENE, 0f);
    }

    private void OnResultSceneOpenedFromGameScene(ResultSceneInitializer resultSceneInitializer)
    {
        ResultSceneInitializer.OnEnter -= OnResultSceneOpenedFromGameScene;
        resultSceneInitializer.Init(this, gameplayStateProvider.GetGameplayState(), true);
    }

    void IGameSceneDirector.OpenContinueScene()
    {
        ContinueSceneInitializer.OnEnter += OnContinueSceneOpenedFromGameScene;
        sceneLoader.LoadSceneAdditive(SceneNames.CONTINUE_SCENE, 0.5f);
    }

    private void OnContinueSceneOpenedFromGameScene(ContinueSceneInitializer continueSceneInitializer)
    {
        ContinueSceneInitializer.OnEnter -= OnContinueSceneOpenedFromGameScene;
        continueSceneInitializer.Init(this, gameplayStateProvider.GetGameplayState());
    }

    #endregion

    #region IResultSceneDirector Implementation

    void IResultSceneDirector.OpenOfferScene()
    {
        // The result scene is unloaded before the offer scene loads, so the two are never open
        // together on this path.
        sceneLoader.UnloadScene(SceneNames.RESULT_SCENE);

        OfferSceneInitializer.OnEnter += OnOfferSceneOpenedFromResultScene;
        sceneLoader.LoadSceneAdditive(SceneNames.OFFER_SCENE, 0f);
    }

    private void OnOfferSceneOpenedFromResultScene(OfferSceneInitializer offerSceneInitializer)
    {
        OfferSceneInitializer.OnEnter -= OnOfferSceneOpenedFromResultScene;
        offerSceneInitializer.Init(this);
    }

    #endregion

    #region IOfferSceneDirector Implementation

    /// <summary>
    /// Back to the menu: drops the offer scene, re-initialises and shows the loaded start scene,
    /// and closes gameplay.
    /// </summary>
    void IOfferSceneDirector.OpenStartScene()
    {
        sceneLoader.UnloadScene(SceneNames.OFFER_SCENE);

        startSceneInitializer.Init(this);
        startSceneInitializer.Activate(0f);

        gameplayManagement.CloseGame();
    }

    /// <summary>
    /// Stores the world ID, opens the loaded shop in gum-machine mode with isFree, and closes
    /// gameplay as OpenStartScene does.
    /// </summary>
    void IOfferSceneDirector.OpenGumMachineInShopScene(int gumMachineWorldID, bool isFree)
    {
        this.gumMachineWorldID = gumMachineWorldID;

        sceneLoader.UnloadScene(SceneNames.OFFER_SCENE);

        shopSceneInitializer.Init(this, gumMachineWorldID, true, isFree);
        shopSceneInitializer.Activate(0f);

        gameplayManagement.CloseGame();
    }

    #endregion

    #region IContinueSceneDirector Implementation

    void IContinueSceneDirector.OpenResultScene()
    {
        // Same result scene as from gameplay, but its handler passes false to mark arrival via the
        // continue scene.
        sceneLoader.UnloadScene(SceneNames.CONTINUE_SCENE);

        ResultSceneInitializer.OnEnter += OnResultSceneOpenedFromGameContinueScene;
        sceneLoader.LoadSceneAdditive(SceneNames.RESULT_SCENE, 0f);
    }

    private void OnResultSceneOpenedFromGameContinueScene(ResultSceneInitializer resultSceneInitializer)
    {
        ResultSceneInitializer.OnEnter -= OnResultSceneOpenedFromGameContinueScene;
        resultSceneInitializer.Init(this, gameplayStateProvider.GetGameplayState(), false);
    }

    void IContinueSceneDirector.GameContinue()
    {
        // Only the continue overlay is removed; the game scene stays loaded and gameplay resumes.
        sceneLoader.UnloadScene(SceneNames.CONTINUE_SCENE);
        gameplayManagement.ContinueGame();
    }

    #endregion

    #region ICrossPromotionSceneDirector Implementation

    void ICrossPromotionSceneDirector.OpenLoadingScene()
    {
        // The cross-promotion scene stays loaded until this callback runs, which the loading
        // screen receives with the three load handles.
        OpenStartAndGameScene(() =>
        {
            sceneLoader.UnloadScene(SceneNames.CROSS_PROMOTION_SCENE);
        });
    }

    #endregion
}
