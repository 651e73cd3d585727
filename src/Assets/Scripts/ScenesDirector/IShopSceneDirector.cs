/// <summary>
/// Lets the shop scene return to the start scene.
/// </summary>
public interface IShopSceneDirector
{
    void BackToStartScene();
}
