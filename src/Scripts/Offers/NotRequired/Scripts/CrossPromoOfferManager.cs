/*
 * Picks a random enabled game from the inspector list. Loads its sprite from
 * Resources/Offers/CrossPromo/ and spawns the visual with the game's text. The button opens the
 * game's store page. IsReady is true while at least one entry is enabled.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class CrossPromoOfferManager : IOfferManager
{
    [SerializeField]
    List<CrossPromoGameInfo> gameInfos;

    CrossPromoGameInfo selectedGameInfo;

    public override bool IsReady()
    {
        return GetAvailableGameInfos().Count > 0;
    }

    public override void Show(Transform parent, System.Action onCloseOfferAction, System.Action<int, bool> openGumMachineInShopAction)
    {
        selectedGameInfo = GetAvailableGameInfos().RandomElement();
        var visual = (CrossPromoOfferVisual)SpawnPrefab(parent, onCloseOfferAction);
        var sprite = Resources.Load<Sprite>("Offers/CrossPromo/" + selectedGameInfo.SpriteName);
        visual.Init(OnCrossPromoButtonClicked, sprite, selectedGameInfo.OfferString, selectedGameInfo.AndroidBundleID);
    }

    void OnCrossPromoButtonClicked()
    {
        Application.OpenURL("market://details?id=" + selectedGameInfo.AndroidBundleID);
    }

    List<CrossPromoGameInfo> GetAvailableGameInfos()
    {
        return gameInfos.FindAll(x => x.Enabled == true).ToList();
    }
}
