// The GameScene as saved in the editor: the round's controllers and its HUD.
using UnityEngine;

public static partial class Scenes
{
    private static void GameScene()
    {
        GameObject game = Build.Object("Gameplay");
        GameplayController controller = Build.Add<GameplayController>(game);
        GameSceneManager manager = Build.Add<GameSceneManager>(game, "gameplayController", controller);
        Build.Add<GameSceneInitializer>(Build.Object("GameSceneInitializer"), "manager", manager);
    }

    private static void RegisterGamePrefabs()
    {
    }
}
