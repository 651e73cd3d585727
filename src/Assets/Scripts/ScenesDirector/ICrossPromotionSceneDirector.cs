/// <summary>
/// Lets the cross-promotion scene move on to the loading scene.
/// </summary>
public interface ICrossPromotionSceneDirector
{
    void OpenLoadingScene();
}
