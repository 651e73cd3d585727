/*
 * Turns blowing into gum growth for the current mini-game and classifies each release. While
 * blowing, FixedUpdate grows the gum and forces a release once it passes the top of the moving
 * normal range. EndBlowing rates the bubble, then reports exactly one of interrupted, break or
 * success to the listener. All state it touches belongs to the mini-game returned by the state
 * provider, so Init must run before any blowing.
 */
using static SelbeDor.Onboarding;
using UnityEngine;

public class GumController : MonoBehaviour
{
    private IGameplayEventsInGumControllerListener          gameplayEventsInGumControllerListener;
    private IGameplayStateProvider                          gameplayStateProvider;

    private bool isBlowing;

    /// <summary>
    /// An early release below these sizes counts as an interruption, not a failure: 0.1 while the
    /// score is still 0 or below, 0.035 otherwise.
    /// </summary>
    private float interruptSizeThresholdFirst = 0.1f;
    private float interruptSizeThreshold = 0.035f;

    /// <summary>
    /// Re-read on every access, so it always refers to the newest mini-game after
    /// GameplayController appends one.
    /// </summary>
    private MiniGameplayState miniGameplayState
    {
        get
        {
            return gameplayStateProvider.GetGameplayState().CurrentMiniGameplayState;
        }
    }

    public void Init(IGameplayEventsInGumControllerListener gameplayEventsInGumControllerListener, IGameplayStateProvider gameplayStateProvider)
    {
        this.gameplayEventsInGumControllerListener = gameplayEventsInGumControllerListener;
        this.gameplayStateProvider = gameplayStateProvider;
    }

    private void FixedUpdate()
    {
        if (isBlowing)
        {
            // Growth per second is Speed × NormalRange.Max, so the gum reaches NormalRange.Max in
            // 1 / Speed seconds. Example: Speed 0.5, Max 0.8 → 0.4 per second, 2 seconds.
            miniGameplayState.AddGumSize(Time.deltaTime * miniGameplayState.Scenario.Speed * miniGameplayState.Scenario.NormalRange.Max);

            // Passing the moving upper bound ends the blow at once, which then rates as too big
            // and breaks the balloon.
            if (miniGameplayState.Scenario.NormalRangeDynamic.IsValueTooBig(miniGameplayState.GumSize))
            {
                EndBlowing();
            }
        }
    }

    public void StartBlowing()
    {
        isBlowing = true;

        // Each blow starts from zero, so an interrupted attempt cannot keep its earlier size.
        miniGameplayState.ResetGumSize();

        SoundManager.Instance.PlayBalloonBlowing(DeviceData.SelectedCharacter);
    }

    public void EndBlowing()
    {
        SoundManager.Instance.StopBalloonBlowing();

        isBlowing = false;

        // The quality must be computed before the checks below, which read IsTooSmall and
        // IsTooBig.
        miniGameplayState.CalculateBubbleQuality();

        // Interruption is checked first. In microphone mode, any too-small release is an
        // interruption rather than a break.
        if ((gameplayStateProvider.GetGameplayState().Score <= 0 && miniGameplayState.GumSize < interruptSizeThresholdFirst) || miniGameplayState.GumSize < interruptSizeThreshold || (miniGameplayState.IsTooSmall() && DeviceData.IsMicrophoneMode))
        {
            gameplayEventsInGumControllerListener.OnBalloonInterrupted();

            miniGameplayState.ResetGumSize();
        }
        else if (miniGameplayState.IsTooBig() || miniGameplayState.IsTooSmall())
        {
            gameplayEventsInGumControllerListener.OnBalloonBreak();
        }
        else
        {
            gameplayEventsInGumControllerListener.OnBalloonSuccess();
        }
    }
}
