/// <summary>
/// Lets the continue scene either open the results or resume the game.
/// </summary>
public interface IContinueSceneDirector
{
    void OpenResultScene();
    void GameContinue();
}
