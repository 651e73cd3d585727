/// <summary>
/// Lets the game scene open the game, the results or the continue scene.
/// </summary>
public interface IGameSceneDirector
{
    void OpenGame();
    void OpenResultScene();
    void OpenContinueScene();
}
