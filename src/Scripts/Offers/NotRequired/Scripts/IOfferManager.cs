/*
 * Base for offer managers: subclasses override IsReady and Show, whose base versions throw.
 * SpawnPrefab loads Resources/Offers/ plus prefabName, instantiates it under parent and passes the
 * close callback to InitBase. It returns the OfferVisual for the subclass to cast to its own type.
 */
using UnityEngine;

public class IOfferManager : MonoBehaviour
{
    [SerializeField]
    string prefabName;

    public virtual bool IsReady()
    {
        throw new System.Exception("Not overrided IsReady");
    }

    public OfferVisual SpawnPrefab(Transform parent, System.Action onCloseOfferAction)
    {
        var prefab = Resources.Load("Offers/" + prefabName) as GameObject;
        var go = Instantiate<GameObject>(prefab, parent);
        var visual = go.GetComponent<OfferVisual>();
        visual.InitBase(onCloseOfferAction);
        return visual;
    }

    public virtual void Show(Transform parent, System.Action onCloseOfferAction, System.Action<int, bool> openGumMachineInShopAction)
    {
        throw new System.Exception("Not overrided Show");
    }
}
