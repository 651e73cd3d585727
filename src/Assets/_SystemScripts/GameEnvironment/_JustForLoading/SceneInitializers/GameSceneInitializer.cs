using UnityEngine;

/// <summary>
/// Initializator of game scene.
/// And well, provide access to manager of it.
/// </summary>
public class GameSceneInitializer : GenericSceneInitializer<GameSceneInitializer, IGameSceneDirector, GameSceneManager> {
    public void Init (IGameSceneDirector director) {
        manager.Init(director);
    }
    /// <summary>
    /// The manager itself serves as this interface.
    /// </summary>
    public IGameplayManagementFromScenesDirector GetGameplayManagementFromScenesDirector () {
        return manager;
    }
    /// <summary>
    /// Delegated to the manager; this initializer keeps no state of its own.
    /// </summary>
    public IGameplayStateProvider GetGameplayStateProvider () {
        return manager.GetGameplayStateProvider();
    }
}
