/*
 * Runs one play session: it starts a game, feeds blow input (button presses or microphone events)
 * to GumController, and reacts to each balloon's outcome. On success it scores the balloon and
 * starts the next mini-game; on a break it offers a continue or the result screen. Before the
 * tutorial is completed, failures restart the mini-game instead of ending the run. A fresh
 * GameplayState is created per game and shared with GumController and ScoreCounter through the
 * provider interfaces. The gum stats loaded in OpenGame feed every scenario, so OpenGame must run
 * before StartGame and before any blow input.
 */
using static SelbeDor.Onboarding;
using UnityEngine;

public class GameplayController : MonoBehaviour,
                                  IGameplayEventsInGumControllerListener,
                                  IGameplayControllerButtonsListener,
                                  IGameplayStateProvider,
                                  IGumStatsProvider
{
    [SerializeField]
    private GumController   gumControler;
    [SerializeField]
    private ScoreCounter    scoreCounter;
    [SerializeField]
    private ScenarioGenerator scenarioGenerator;
    [SerializeField]
    private GameplayUI gameplayUI;
    [SerializeField]
    private GameplayButtonsListener gameplayButtonsListener;

    /// <summary>
    /// Scene-level navigation target: the continue, result and game scenes are opened through it,
    /// not loaded here.
    /// </summary>
    private IGameSceneDirector director;

    /// <summary>
    /// Gates every blow input: while false, presses and microphone events do not reach
    /// GumController, except that a press can ask the director to open a game.
    /// </summary>
    private bool        isGameRunning;

    private GameplayState gameplayState;

    private GumStatsInfo gumStats;

    /// <summary>
    /// Counts failed balloons during the tutorial; from the second failure onward a near-empty
    /// balloon brings the tutorial hint back.
    /// </summary>
    private int badGamesInTutorial = 0;


    /// <summary>
    /// The blow handlers are implemented explicitly, so they are reached through an interface cast;
    /// OnDisable must unsubscribe with the same cast.
    /// </summary>
    private void OnEnable()
    {
        MicrophoneInput.OnMicrophoneInputStarted    += ((IGameplayControllerButtonsListener)this).OnBlowMicrophoneStart;
        MicrophoneInput.OnMicrophoneInputEnded      += ((IGameplayControllerButtonsListener)this).OnBlowMicrophoneStop;
        MicrophoneInput.OnMicrophonePermissionCallback += OnMicrophonePermissionCallback;
    }

    private void OnDisable()
    {
        MicrophoneInput.OnMicrophoneInputStarted    -= ((IGameplayControllerButtonsListener)this).OnBlowMicrophoneStart;
        MicrophoneInput.OnMicrophoneInputEnded      -= ((IGameplayControllerButtonsListener)this).OnBlowMicrophoneStop;
        MicrophoneInput.OnMicrophonePermissionCallback -= OnMicrophonePermissionCallback;
    }

    /// <summary>
    /// Wires both providers into GumController and ScoreCounter before any game starts. Players who
    /// have not finished the tutorial are put straight into a game.
    /// </summary>
    public void Init(IGameSceneDirector director)
    {
        this.director = director;

        gumControler.Init(this, this);
        scoreCounter.Init(this, this);
        gameplayUI.Init(this);

        if (!DeviceData.CompletedTutorial)
        {
            OpenGame();
        }
    }

    public void OpenGame()
    {
        // Gum stats are read once per open and reused by every scenario in the game, including
        // after a continue.
        gumStats = DBs.GumStatsDB.GetInfoByGumID(DeviceData.SelectedGum);

        gameplayUI.OnGameOpened();
        SoundManager.Instance.StopMenuMusic();
        SoundManager.Instance.PlayGameplayBG();

        StartGame();
    }

    public void CloseGame()
    {
        gameplayUI.OnGameClosed();
        SoundManager.Instance.StopGameplayMusic();
        SoundManager.Instance.PlayMusicMenu();

        HandleEasterEgg();
    }

    private void StartGame()
    {
        // A new state replaces the old one before StartNewMiniGame, which reads Balloons, Combo
        // and WasContinueUsed from it.
        gameplayState = new GameplayState();

        if (DeviceData.IsMicrophoneMode)
        {
            MicrophoneInput.Instance.StartWorking();
        }

        StartNewMiniGame();

        // Set only after the first mini-game exists, because GumController works on the current
        // mini-game state.
        isGameRunning = true;

        gameplayUI.OnGameStarted();

        SoundManager.Instance.PlayGameStarted();

        Milestones.GameStarted.LogEvent();
    }


    public void ContinueGame()
    {
        // Marked before StartNewMiniGame so the scenario generator subtracts its continue offset
        // from the balloon count. Score, combo and coins carry over from before the break.
        gameplayState.SetWasContinueUsed();

        isGameRunning = true;

        if (DeviceData.IsMicrophoneMode)
        {
            MicrophoneInput.Instance.StartWorking();
        }

        StartNewMiniGame();

        gameplayUI.OnGameContinued();
    }

    public void OnContinueCancelClicked()
    {
        DisplayResultScreen();
    }

    /// <summary>
    /// QuestGameObserver receives the state after scoreCounter.OnGameEnded has filtered the score,
    /// applied the VIP bonus and updated the high-score flag.
    /// </summary>
    public void OnResultSceneOpened()
    {
        SelbeDor.PlayerPerformance.GameResults.LogEvent(
            gameplayState.Score,
            gameplayState.Coins,
            gameplayState.Balloons,
            gameplayState.Perfects,
            gameplayState.LongestCombo,
            gameplayState.WasNewHighScore,
            gameplayState.WasContinueUsed,
            DeviceData.SelectedGum,
            DeviceData.SelectedCharacter,
            DeviceData.IsMicrophoneMode
        );

        gameplayUI.OnResultScreenOpened();

        scoreCounter.OnGameEnded();

        QuestGameObserver.OnGameplayEnded(gameplayState);
    }

    private void DisplayContinue()
    {
        // Recorded so that a second break in the same game goes straight to the result screen.
        gameplayState.SetWasContinueOpened();

        director.OpenContinueScene();
    }

    private void DisplayResultScreen()
    {
        director.OpenResultScene();
    }

    #region IGameplayEventsInGumControllerListener

    void IGameplayEventsInGumControllerListener.OnBalloonSuccess()
    {
        if (!DeviceData.CompletedTutorial)
        {
            BeforeTutorialCompleted.BallonBlowSuccess.LogEvent();
        }
        else
        {
            Milestones.BallonBlowSuccessAfterTutorial.LogEvent();

            // The perfect check must read the mini-game that just ended, so it comes before
            // StartNewMiniGame replaces CurrentMiniGameplayState.
            if (gameplayState.CurrentMiniGameplayState != null &&
                gameplayState.CurrentMiniGameplayState.IsPerfect())
            {
                Milestones.BallonBlowPerfectAfterTutorial.LogEvent();
            }
        }

        // ScoreCounter also reads the current mini-game state, so scoring must happen before the
        // next mini-game is generated.
        scoreCounter.OnBalloonSuccess();
        gameplayUI.OnBalloonSuccess();


        StartNewMiniGame();
    }

    void IGameplayEventsInGumControllerListener.OnBalloonInterrupted()
    {
        // After the tutorial, an interrupted balloon only updates the UI and keeps the same
        // mini-game; GumController has already reset its gum size.
        if (DeviceData.CompletedTutorial)
        {
            gameplayUI.OnBalloonInterrupted();

            Milestones.BallonBlowFailAfterTutorial.LogEvent();
        }
        else
        {
            OnBadGameInTutorial();

            BeforeTutorialCompleted.BallonBlowInterrupted.LogEvent();
        }
    }

    void IGameplayEventsInGumControllerListener.OnBalloonBreak()
    {
        // Stops blow input first so nothing reaches GumController while the continue or result
        // scene opens.
        isGameRunning = false;

        gameplayButtonsListener.OnBalloonBreak();
        if (DeviceData.IsMicrophoneMode)
        {
            MicrophoneInput.Instance.StopWorking();
        }

        if (DeviceData.CompletedTutorial)
        {
            gameplayUI.OnBalloonBreak();

            // The first break in a game offers a continue; any later break goes to results.
            if (!gameplayState.WasContinueOpened)
            {
                DisplayContinue();
            }
            else
            {
                DisplayResultScreen();
            }

            SoundManager.Instance.PlayBalloonBreak(DeviceData.SelectedCharacter);

            Milestones.BallonBlowFailAfterTutorial.LogEvent();
        }
        else
        {
            // In the tutorial a break never ends the run; it is logged as too big or too small, a
            // new mini-game starts, and input is re-enabled.
            if (gameplayState.CurrentMiniGameplayState.IsTooBig())
            {
                BeforeTutorialCompleted.BallonBlowTooBig.LogEvent();
            }
            else
            {
                BeforeTutorialCompleted.BallonBlowTooSmall.LogEvent();
            }

            OnBadGameInTutorial();

            isGameRunning = true;
        }
    }

    /// <summary>
    /// Starts a replacement mini-game, then inspects the failed one.
    /// </summary>
    private void OnBadGameInTutorial()
    {
        gameplayUI.OnBalloonInterrupted();

        StartNewMiniGame();

        badGamesInTutorial++;

        // StartNewMiniGame has just appended a state, so the failed mini-game sits at Count - 2;
        // this index is only valid after that append.
        var previousMiniGameState = gameplayState.MiniGameplayStates[gameplayState.MiniGameplayStates.Count - 2];

        // Example: on the second failure with a gum size of 0.05, the tutorial is shown again; a
        // first failure never triggers it.
        if (badGamesInTutorial > 1 && previousMiniGameState.GumSize < 0.1f)
        {
            gameplayUI.ShowTutorial(0f);
        }

        gameplayUI.ShowBadBalloonSizeInfo(previousMiniGameState);
    }

    #endregion

    #region IGameplayControllerButtonsListener

    void IGameplayControllerButtonsListener.OnBlowButtonPressed()
    {
        // In button mode a press both opens a game if needed and starts blowing. In microphone
        // mode the press only opens a game, and blowing comes from the MicrophoneInput events.
        if (!DeviceData.IsMicrophoneMode) //długie przytrzymanie balonu
        {
            if (isGameRunning)
            {
                gumControler.StartBlowing();
                gameplayUI.OnBlowButtonPressed();
            }
            else
            {
                director.OpenGame();
                gumControler.StartBlowing();
                gameplayUI.OnBlowButtonPressed();
            }
        }
        else
        {
            if (!isGameRunning)
            {
                director.OpenGame();
            }
        }
        
    }

    void IGameplayControllerButtonsListener.OnBlowButtonReleased() //przycisk zwolniony, tylko opcja nie mikrofonu
    {
        if (!DeviceData.IsMicrophoneMode)
        {
            if (isGameRunning)
            {

                gumControler.EndBlowing();
            }

            // During the tutorial, releasing the button always re-enables input, even after a
            // break.
            if (!DeviceData.CompletedTutorial)
            {
                isGameRunning = true;
            }
        }
    }

    void IGameplayControllerButtonsListener.OnBlowMicrophoneStart() //sygnał od mikrofonu o dmuchaniu w mikrofon
    {
        if (isGameRunning)
        {
            gumControler.StartBlowing();
            gameplayUI.OnBlowButtonPressed();
        }
    }
    void IGameplayControllerButtonsListener.OnBlowMicrophoneStop() //sygnał od mikrofonu o przestaniu dmuchania w mikrofon
    {
        if (isGameRunning)
        {
            gumControler.EndBlowing();
        }
    }

    #endregion

    GameplayState IGameplayStateProvider.GetGameplayState()
    {
        return gameplayState;
    }

    GumStatsInfo IGumStatsProvider.GetGumStats()
    {
        return gumStats;
    }

    /// <summary>
    /// Builds the next scenario from the current progress, then stores it as the previous scenario.
    /// The next call can then blend its moving ranges from this one.
    /// </summary>
    private void StartNewMiniGame()
    {
        Scenario scenario = scenarioGenerator.GetScenario(gameplayState.Balloons,
                                                            gameplayState.Combo,
                                                            gameplayState.WasContinueUsed,
                                                            gumStats);

        scenarioGenerator.SetPreviousScenario(scenario);

        gameplayState.GenerateNewMiniGameplayState(scenario);

        gameplayUI.OnNewMiniGameStarted();
    }

    /// <summary>
    /// A denied permission switches the device to button mode and re-runs the game-started UI step
    /// under that mode.
    /// </summary>
    private void OnMicrophonePermissionCallback(bool isGranted)
    {
        if (!isGranted)
        {
            DeviceData.IsMicrophoneMode = false;
            gameplayUI.OnGameStarted();
        }
    }

    /// <summary>
    /// Runs on every game close. An active easter egg is cleared after one game. Otherwise it has a
    /// 1% chance (Random.value below 0.01) of switching on, and only when the seconds since the
    /// Unix epoch exceed requiredTime and more than one character has been bought. In both cases
    /// the selected character is re-applied through DeviceData.OnCharacterSelected.
    /// </summary>
    private void HandleEasterEgg()
    {
        if (DeviceData.IsEasterEgg)
        {
            DeviceData.IsEasterEgg = false;
            DeviceData.OnCharacterSelected(DeviceData.SelectedCharacter);
        }
        else
        {
            float eggProb = 0.01f;

            float requiredTime = 1511395200.0f;

            if (Random.value < eggProb)
            {
                if ((System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc)).TotalSeconds > requiredTime)
                {
                    if (StoredData.CloudData.CharactersBought.Count > 1)
                    {
                        Debug.Log("EASTER EGG!");
                        DeviceData.IsEasterEgg = true;
                        DeviceData.OnCharacterSelected(DeviceData.SelectedCharacter);
                    }
                }
            }
        }

    }
}
