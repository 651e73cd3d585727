/*
 * Forwards the director, the gameplay state and the from-game-scene flag to the Inspector-assigned
 * manager.
 */
using UnityEngine;

public class ResultSceneInitializer : GenericSceneInitializer<ResultSceneInitializer, IResultSceneDirector, ResultSceneManager> {
    public void Init(IResultSceneDirector director, GameplayState gameplayState, bool fromGameScene) {
        manager.Init(director, gameplayState, fromGameScene);
    }
}
