/// <summary>
/// Single callback for the button that closes the result scene.
/// </summary>
public interface IResultScenemanagerButtonsListener
{
    void OnCloseResultSceneButtonClicked();
}
