/// <summary>
/// Blow input callbacks, either from a held button or from microphone start and stop.
/// </summary>
public interface IGameplayControllerButtonsListener
{
    void OnBlowButtonPressed();
    void OnBlowButtonReleased();
    void OnBlowMicrophoneStart();
    void OnBlowMicrophoneStop();
}
