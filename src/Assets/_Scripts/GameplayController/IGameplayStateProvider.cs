/// <summary>
/// Supplies the current GameplayState on request.
/// </summary>
public interface IGameplayStateProvider
{
    GameplayState GetGameplayState();
}
