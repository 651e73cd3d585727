/*
 * Scene initializer whose Init forwards the director and gameplay state to the Inspector-assigned
 * manager.
 */
using UnityEngine;

public class ContinueSceneInitializer : GenericSceneInitializer<ContinueSceneInitializer, IContinueSceneDirector, ContinueSceneManager> {
    public void Init (IContinueSceneDirector director, GameplayState gameplayState) {
        manager.Init(director, gameplayState);
    }
}
