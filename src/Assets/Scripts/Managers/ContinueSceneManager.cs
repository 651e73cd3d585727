/*
 * Decides whether to offer a continue after a game ends and routes the player's choice to the
 * director. Init skips straight to the result scene when the player is not VIP and no rewarded
 * video is ready. Otherwise ShowContinue shows either the free VIP button or the video button. A
 * video continue resumes the game only if the ad was fully watched, and otherwise falls back to
 * the result scene.
 */
using static SelbeDor.Onboarding.Milestones;
using JalvoVio;
using static SelbeDor.PlayerPerformance;
using UnityEngine;

public class ContinueSceneManager : MonoBehaviour, IContinueScenemanagerButtonsListener
{
    [SerializeField] private TimedButton timedButton;
    [SerializeField] private GameObject continueVideo;
    [SerializeField] private GameObject continueFree;

    private IContinueSceneDirector director;

    public void Init(IContinueSceneDirector director, GameplayState gameplayState)
    {
        this.director = director;

        // Without VIP status the only way to continue is a rewarded video, so with none ready
        // there is nothing to offer.
        if (!StoredDataHelper.IsVip() && !AdAdapter.Instance.IsRewardedVideoReady())
        {
            director.OpenResultScene();
            return;
        }

        ShowContinue();
    }

    private void ShowContinue()
    {
        if (StoredDataHelper.IsVip())
        {
            continueVideo.SetActive(false);
            continueFree.SetActive(true);
        }
        else
        {
            // Only the video option gets the timed button, and its callback is the same cancel
            // handler, which opens the result scene.
            timedButton.StartTimedButton(0.4f, ((IContinueScenemanagerButtonsListener) this).OnCancelButtonClicked);
            continueVideo.SetActive(true);
            continueFree.SetActive(false);
        }

        if (!StoredDataHelper.IsVip())
        {
            Continue.Displayed.LogEvent();
        }
    }

    void IContinueScenemanagerButtonsListener.OnContinueButtonClicked()
    {
        AdAdapter.Instance.ShowRewardedVideo(RewardAdCallback);
        if (!StoredDataHelper.IsVip())
        {
            Continue.Collected.LogEvent();
        }

        ContinueUsed.LogEvent();
    }

    void IContinueScenemanagerButtonsListener.OnContinueButtonClickedVip()
    {
        director.GameContinue();
        ContinueUsed.LogEvent();
    }

    private void RewardAdCallback(bool wasFullyWatched)
    {
        if (wasFullyWatched)
        {
            director.GameContinue();
        }
        else
        {
            director.OpenResultScene();
        }
    }

    void IContinueScenemanagerButtonsListener.OnCancelButtonClicked()
    {
        director.OpenResultScene();
        if (!StoredDataHelper.IsVip())
        {
            Continue.Skipped.LogEvent();
        }
    }
}
