/*
 * Drives the in-game HUD and character animation from gameplay events. A controller calls Init
 * with a state provider, then the On… handlers as a round starts, continues, blows, succeeds,
 * breaks or closes. Handlers read score, coins and combo through the provider and pass them to the
 * score, coin, combo, gum and range widgets. The class also shows a delayed tutorial for players
 * who have not finished it, "too big/small" hints, and a highscore badge once per round. Init must
 * run before any handler that reads gameplayState, because the provider is unset until then.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class GameplayUI : MonoBehaviour
{
    [Header("Controllers")]
    [SerializeField] private SpineCharacter spineCharacter = default;

    [SerializeField] private GumRangesUI gumRangesUI = default;
    [SerializeField] private GumUI gumUI = default;
    [SerializeField] private ComboUI comboUI = default;
    [SerializeField] private ScoreUI scoreUI = default;
    [SerializeField] private CoinsUI coinsUI = default;
    [SerializeField] private BubbleQualityInfoUI qualityInfoUI = default;

    [Header("Other")]
    [SerializeField] private Animator anim = default;

    [SerializeField] private GameObject blowButtonObject = default;
    [SerializeField] private GameObject microphoneSensitivity = default;
    [SerializeField] private GameObject microphoneTutorialText = default;

    [SerializeField] Animator tutorialAnim = default;
    [SerializeField] Animator tutorialTextAnim = default;
    [SerializeField] TextMeshProUGUI tutorialText = default;

    Coroutine tutorialCoroutine;

    /// <summary>
    /// Read live from the provider on every access; nothing is cached here.
    /// </summary>
    public GameplayState gameplayState
    {
        get
        {
            return gameplayStateProvider.GetGameplayState();
        }
    }

    IGameplayStateProvider gameplayStateProvider;

    /// <summary>
    /// Set once the highscore badge has appeared this round, so later successes fall back to normal
    /// quality ratings; cleared in OnGameStarted.
    /// </summary>
    private bool highscoreShown;

    public void Init(IGameplayStateProvider gameplayStateProvider)
    {
        this.gameplayStateProvider = gameplayStateProvider;

        // Any pending tutorial coroutine is stopped before the widgets are reset.
        HideTutorial();

        blowButtonObject.SetActive(true);
        comboUI.Restart();
        scoreUI.Restart();
        gumUI.Restart();
        gumRangesUI.Restart();

        coinsUI.SetCoins(0);

        spineCharacter.Init();
    }

    public void OnGameOpened()
    {
    }

    public void OnGameStarted()
    {
        anim.SetBool("IsShown", true);

        OnGameplayStarted();

        coinsUI.SetCoins(0);
        scoreUI.SetScore(0);
        highscoreShown = false;

        // The mic tutorial text and sensitivity control appear only in microphone mode; the text
        // is hidden again after the first successful bubble or a break.
        microphoneTutorialText.SetActive(DeviceData.IsMicrophoneMode);
        microphoneSensitivity.SetActive(DeviceData.IsMicrophoneMode);

        if (!DeviceData.CompletedTutorial)
        {
            // Players without a completed tutorial get it after two seconds, and HideTutorial
            // cancels it if they blow sooner.
            ShowTutorial(2f);
        }
    }

    public void OnGameContinued()
    {
        OnGameplayStarted();
        // Continuing keeps the existing combo; false suppresses the combo-lost popup while it is
        // restored.
        comboUI.SetCombo(gameplayState.Combo, false);

        microphoneSensitivity.SetActive(DeviceData.IsMicrophoneMode);
    }

    private void OnGameplayStarted()
    {
        blowButtonObject.SetActive(true);

        spineCharacter.StartAnimation(CharacterAnimations.IdleGameplay, 0);
    }

    public void OnBalloonBreak()
    {
        blowButtonObject.SetActive(false);

        spineCharacter.StartAnimation(CharacterAnimations.Fail, 0);

        gumUI.OnFailed();

        gumRangesUI.Restart();

        comboUI.Restart();

        microphoneSensitivity.SetActive(false);
        microphoneTutorialText.SetActive(false);
    }

    public void OnGameClosed()
    {
        blowButtonObject.SetActive(true);

        coinsUI.SetCoins(0);

        spineCharacter.StartAnimation(CharacterAnimations.IdleMenu, 0);

        // Randomizing on close means the next run uses a new character or world when those options
        // are on.
        RandomizeCharacterAndWorld();

        microphoneSensitivity.SetActive(false);
        anim.SetBool("IsShown", false);
    }

    private void RandomizeCharacterAndWorld()
    {
        if (DeviceData.IsRandomCharacter)
        {
            StoredDataHelper.RandomizeCharacter();
        }

        if (DeviceData.IsRandomWorld)
        {
            StoredDataHelper.RandomizeWorld();
        }
    }

    public void OnResultScreenOpened()
    {
        anim.SetBool("IsShown", false);
    }

    public void OnNewMiniGameStarted()
    {
        gumRangesUI.Init();
        // The ranges get fresh materials, then follow the new mini-game's scenario every frame.
        gumRangesUI.ApplyScenario(gameplayState.CurrentMiniGameplayState.Scenario);
  
        spineCharacter.StartAnimation(CharacterAnimations.IdleGameplay, 0);
    }

    public void ShowTutorial(float delay = 0f)
    {
        // Only one tutorial coroutine runs at a time. The coroutine never clears tutorialCoroutine
        // itself, so later calls do nothing until HideTutorial resets it.
        if (tutorialCoroutine == null)
        {
            tutorialCoroutine = StartCoroutine(ShowTutorialCor(delay));
        }
    }

    IEnumerator ShowTutorialCor(float delay)
    {
        yield return new WaitForSeconds(delay);
        tutorialAnim.gameObject.SetActive(true);
        // Alpha is zeroed so the panel starts invisible when Show_NoDelay begins.
        tutorialAnim.GetComponent<CanvasGroup>().alpha = 0;
        tutorialAnim.Play("Show_NoDelay");
}

    public void HideTutorial()
    {
        if (tutorialCoroutine != null)
        {
            StopCoroutine(tutorialCoroutine);
            tutorialCoroutine = null;
        }

        tutorialAnim.gameObject.SetActive(false);
        tutorialTextAnim.gameObject.SetActive(false);
    }

    public void ShowBadBalloonSizeInfo(MiniGameplayState miniGameplayState)
    {
        // Neither hint shows when the balloon size is within range.
        if (miniGameplayState.IsTooBig())
        {
            TooBigTutorialAnim();
        }
        else if (miniGameplayState.IsTooSmall())
        {
            TooSmallTutorialAnim();
        }
    }

    private void TooBigTutorialAnim()
    {
        // Switching the object off and on again restarts its Animator, so a repeated hint replays
        // from the start.
        tutorialTextAnim.gameObject.SetActive(false);
        tutorialTextAnim.gameObject.SetActive(true);
        tutorialText.text = "TOO big";
    }

    private void TooSmallTutorialAnim()
    {
        tutorialTextAnim.gameObject.SetActive(false);
        tutorialTextAnim.gameObject.SetActive(true);
        tutorialText.text = "TOO small";
    }

    public void OnBlowButtonPressed()
    {
        HideTutorial();

        // The character's blow animation is given the mini-game duration, the same value GumUI
        // uses to set the balloon's time scale.
        spineCharacter.StartAnimation(CharacterAnimations.Blow, gameplayState.CurrentMiniGameplayState.GetDuration());
        gumUI.StartBlowing(gameplayState.CurrentMiniGameplayState);
    }

    public void OnBalloonSuccess()
    {
        HideTutorial();

        // Gum effects run first, then the widgets update with the new totals.
        gumUI.OnBlowingSuccess(coinsUI);

        scoreUI.SetScore(gameplayState.Score);
        coinsUI.SetCoins(gameplayState.Coins);
        comboUI.SetCombo(gameplayState.Combo, true);

        // Quality precedence is: an unshown new highscore wins; otherwise too small gives Miss,
        // perfect gives Perfect, and anything else stays Good.
        BubbleQualityUI quality = BubbleQualityUI.Good;
        if (!highscoreShown && IsNewHighscore())
        {
            quality = BubbleQualityUI.Highscore;
            highscoreShown = true;
        }
        else
        {
            if (gameplayState.CurrentMiniGameplayState.IsTooSmall())
                quality = BubbleQualityUI.Miss;
            else
                if (gameplayState.CurrentMiniGameplayState.IsPerfect())
                quality = BubbleQualityUI.Perfect;
        }

        qualityInfoUI.Show(quality, gameplayState);

        // when player blows the first bubble, tutorial for mic is hid
        microphoneTutorialText.SetActive(false);
    }

    private bool IsNewHighscore()
    {
        // A stored high score of 0 never counts, so a first-ever run shows no badge; with a stored
        // 120, a score of 121 is new and 120 is not.
        return StoredData.CloudData.HighScore > 0 && StoredData.CloudData.HighScore < gameplayState.Score;
    }

    public void OnBalloonInterrupted()
    {
        gumUI.OnBalloonInterrupted();

        spineCharacter.StartAnimation(CharacterAnimations.IdleGameplay, 0);
    }
}
