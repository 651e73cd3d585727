/*
 * Offers gum at half price from the highest unlocked world where a gum is still unbought and coins
 * cover the full price. IsReady also needs a loaded rewarded ad. The button does not charge
 * anything here; it opens the shop's gum machine for that world with false as the flag. Show
 * stores the world and prices used by the visual and the button.
 */
using UnityEngine;
using JalvoVio;
using static SelbeDor.Offers;

public class GumDiscountOfferManager : IOfferManager
{
    const int WORLD_MACHINE_ID_NOT_SET = -1;
    int bestUnlockedWorldID = WORLD_MACHINE_ID_NOT_SET;

    int oldPrice;
    int newPrice;

    const float PRICE_MULTIPLIER = 0.5f;

    System.Action<int, bool> openGumMachineInShopAction;

    public override bool IsReady()
    {
        bool isReady = AdAdapter.Instance.IsRewardedVideoReady();
        bool isAnyGumMachineAvailable = IsAnyGumMachineAvailable();
        return isReady && isAnyGumMachineAvailable;
    }

    public override void Show(Transform parent, System.Action onCloseOfferAction, System.Action<int, bool> openGumMachineInShopAction)
    {
        this.openGumMachineInShopAction = openGumMachineInShopAction;
        bestUnlockedWorldID = GetBestUnlockedWorldIDWithSomeGumToBuy();
        oldPrice = StoredDataHelper.GetGumPriceByWorldID(bestUnlockedWorldID);
        newPrice = GetDiscountedPrice(oldPrice);
        var visual = (GumDiscountOfferVisual)SpawnPrefab(parent, onCloseOfferAction);
        visual.Init(bestUnlockedWorldID, oldPrice, newPrice, OnBuyDiscountedGumButtonClicked);
    }

    bool IsAnyGumMachineAvailable()
    {
        return GetBestUnlockedWorldIDWithSomeGumToBuy() != WORLD_MACHINE_ID_NOT_SET;
    }

    /// <summary>
    /// Walks AvailableWorlds in order, stops at the first locked world and keeps the last match.
    /// Example: worlds 0–2 are unlocked and 3 is locked; if 0 and 2 match, the result is 2, and
    /// worlds after 3 are never checked. Returns -1 when nothing matches.
    /// </summary>
    int GetBestUnlockedWorldIDWithSomeGumToBuy()
    {
        int bestUnlockedWorldID = WORLD_MACHINE_ID_NOT_SET;

        foreach (var worldID in DBs.AvailableContentDB.AvailableWorlds)
        {
            if (!StoredDataHelper.IsWorldUnlocked(worldID))
            {
                break;
            }

            bool anyGumToBuy = !StoredDataHelper.AreAllGumsFromWorldBought(worldID);
            // Affordability is checked against the full price, not the discounted one.
            bool canAfford = StoredData.CloudData.Coins >= StoredDataHelper.GetGumPriceByWorldID(worldID);

            if (anyGumToBuy && canAfford)
            {
                bestUnlockedWorldID = worldID;
            }
        }

        return bestUnlockedWorldID;
    }

    int GetDiscountedPrice(int defaultPrice)
    {
        // Example: 200 gives 100, and 75 gives 37.5, truncated to 37.
        return (int)(defaultPrice * PRICE_MULTIPLIER);
    }

    void OnBuyDiscountedGumButtonClicked()
    {
        openGumMachineInShopAction(bestUnlockedWorldID, false);
    }
}
