/// <summary>
/// Lets the start scene open the shop on a given tab.
/// </summary>
public interface IStartSceneDirector
{
    void OpenShopScene(int shopTab);
}
