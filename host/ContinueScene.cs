// The ContinueScene as saved in the editor: after a break, the offer to go on with the round, by video (with its timed
// button) or, for a VIP, for free.
using UnityEngine;

public static partial class Scenes
{
    private static void ContinueScene()
    {
        GameObject canvas = Build.Object("ContinueCanvas");
        ContinueSceneManager manager = Build.Child<ContinueSceneManager>(canvas, "ContinueSceneManager");
        Build.Add<ContinueSceneButtonsListener>(canvas, "continueSceneManager", manager);

        // Both panels stay hidden until the manager shows the one that fits the player.
        GameObject continueVideo = Build.Object("ContinueVideo", canvas, false);
        Build.Set(manager,
            "timedButton", Build.Child<TimedButton>(continueVideo, "TimedButton"),
            "continueVideo", continueVideo,
            "continueFree", Build.Object("ContinueFree", canvas, false));
        Build.Add<ContinueSceneInitializer>(Build.Object("ContinueSceneInitializer"), "manager", manager);
    }
}
