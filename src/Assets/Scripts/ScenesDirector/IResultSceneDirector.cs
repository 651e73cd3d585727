/// <summary>
/// Lets the result scene open the offer scene.
/// </summary>
public interface IResultSceneDirector
{
    void OpenOfferScene();
}
