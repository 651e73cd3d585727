// The ContinueScene as saved in the editor: after a break, the offer to go on with the round, by video (with its timed
// button) or, for a VIP, for free.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    private static void ContinueScene()
    {
        GameObject canvas = Build.Object("ContinueCanvas");
        ContinueSceneManager manager = Build.Child<ContinueSceneManager>(canvas, "ContinueSceneManager");
        ContinueSceneButtonsListener listener = Build.Add<ContinueSceneButtonsListener>(canvas, "continueSceneManager", manager);

        // The timer runs before the panels show, so it sits outside them; both panels stay hidden until the manager shows the one that fits the player.
        TimedButton timedButton = Build.Child<TimedButton>(canvas, "TimedButton");
        GameObject continueVideo = Build.Object("ContinueVideo", canvas, false);
        // The video button stops the timer as it asks for the video.
        Button videoButton = Build.Child<Button>(continueVideo, "VideoButton");
        videoButton.onClick.AddListener(listener.OnContinueButtonClicked);
        videoButton.onClick.AddListener(timedButton.OnTimedButtonClicked);
        Build.Set(timedButton, "button", videoButton);
        Build.Set(manager,
            "timedButton", timedButton,
            "continueVideo", continueVideo,
            "continueFree", Build.Object("ContinueFree", canvas, false));
        Build.Add<ContinueSceneInitializer>(Build.Object("ContinueSceneInitializer"), "manager", manager);
    }
}
