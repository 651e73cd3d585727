/// <summary>
/// Lets the offer scene open the start scene, or a gum machine in the shop chosen by world id and
/// optionally free.
/// </summary>
public interface IOfferSceneDirector
{
    void OpenStartScene();
    void OpenGumMachineInShopScene(int gumMachineWorldID, bool isFree);
}
