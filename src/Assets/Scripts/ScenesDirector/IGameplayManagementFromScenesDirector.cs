/// <summary>
/// Commands a scenes director gives to gameplay: open, close or continue.
/// </summary>
public interface IGameplayManagementFromScenesDirector
{
    void OpenGame();
    void CloseGame();
    void ContinueGame();
}
