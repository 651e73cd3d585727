/// <summary>
/// Callback contract for a button, with separate events for press and release.
/// </summary>
public interface IButtonStateListener
{
    void OnPress();
    void OnRelease();
}
