/*
 * Hands the gameplay controller its director and relays scene-level commands to it. Open, close
 * and continue calls from the director, and the static result-scene OnEnter event, are all
 * forwarded to the controller.
 */
using UnityEngine;

public class GameSceneManager : MonoBehaviour, IGameplayManagementFromScenesDirector
{
    [SerializeField] private GameplayController gameplayController;

    private IGameSceneDirector director;

    public void Init(IGameSceneDirector director)
    {
        this.director = director;
        gameplayController.Init(director);
    }

    /// <summary>
    /// Subscribed only while enabled, so a disabled manager does not react to the result scene
    /// opening.
    /// </summary>
    private void OnEnable()
    {
        ResultSceneInitializer.OnEnter += OnResultSceneOpened;
    }

    private void OnDisable()
    {
        ResultSceneInitializer.OnEnter -= OnResultSceneOpened;
    }

    private void OnResultSceneOpened(ResultSceneInitializer resultSceneInitializer)
    {
        gameplayController.OnResultSceneOpened();
    }

    void IGameplayManagementFromScenesDirector.OpenGame()
    {
        gameplayController.OpenGame();
    }

    void IGameplayManagementFromScenesDirector.CloseGame()
    {
        gameplayController.CloseGame();
    }

    void IGameplayManagementFromScenesDirector.ContinueGame()
    {
        gameplayController.ContinueGame();
    }

    public IGameplayStateProvider GetGameplayStateProvider()
    {
        return gameplayController;
    }
}
