/// <summary>
/// Outcome callbacks for a balloon: success, interruption or break.
/// </summary>
public interface IGameplayEventsInGumControllerListener
{
    void OnBalloonSuccess();
    void OnBalloonInterrupted();
    void OnBalloonBreak();
}
