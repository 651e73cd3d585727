// The ResultScene as saved in the editor: the result popup, whose showing clip raises the score, experience bar and
// reward animation events in turn.
using UnityEngine;

public static partial class Scenes
{
    private static void ResultScene()
    {
        GameObject canvas = Build.Object("ResultCanvas");
        ResultSceneManager manager = Build.Child<ResultSceneManager>(canvas, "ResultSceneManager");
        Build.Add<ResultSceneButtonsListener>(canvas, "resultSceneManager", manager);

        ResultPopUp resultPopUp = Build.Add<ResultPopUp>(Build.Object("ResultPopUp", canvas, false));
        Animator showAnim = Animator(resultPopUp.gameObject);
        showAnim.AddState("Show", 2f, (0.5f, "AnimScore"), (1.4f, "AnimExpBar"), (1.8f, "AnimReward"));
        showAnim.entryState = "Show";
        Build.Set(manager, "resultPopUp", resultPopUp);
        Build.Add<ResultSceneInitializer>(Build.Object("ResultSceneInitializer"), "manager", manager);
    }
}
