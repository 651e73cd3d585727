/*
 * Offers a random purchasable character at half price, unlocked by watching a rewarded video.
 * IsReady requires a loaded rewarded ad and at least one available character. Show picks the
 * character, computes both prices and spawns the visual with the buy callback. The buy button
 * plays the ad. A full watch marks the character bought, deducts the discounted price from coins,
 * selects the character and tells the visual to play its unlock. Show must run before a purchase,
 * since characterID, newPrice and visual are set there.
 */
using UnityEngine;
using System.Collections.Generic;
using static SelbeDor.PlayerPerformance.Bought;
using static SelbeDor.Onboarding.Milestones;
using static SelbeDor.Offers;

public class CharacterDiscountOfferManager : IOfferManager
{
    int characterID = -1;

    int oldPrice;
    int newPrice;

    const float PRICE_MULTIPLIER = 0.5f;

    System.Action onCloseOfferAction;

    CharacterDiscountOfferVisual visual;

    public override bool IsReady()
    {
        bool isReady = JalvoVio.AdAdapter.Instance.IsRewardedVideoReady();
        bool hasAnyCharacterToBuy = GetAvailableToBuyCharactersWithCurrentCash().Count > 0;
  
        return isReady && hasAnyCharacterToBuy;
    }

    public override void Show(Transform parent, System.Action onCloseOfferAction, System.Action<int, bool> openGumMachineInShopAction)
    {
        this.onCloseOfferAction = onCloseOfferAction;
        characterID = GetAvailableToBuyCharactersWithCurrentCash().RandomElement();
        oldPrice = StoredDataHelper.GetCharacterPriceByCharacterID(characterID);
        newPrice = GetDiscountedPrice(StoredDataHelper.GetCharacterPriceByCharacterID(characterID));
        visual = (CharacterDiscountOfferVisual)SpawnPrefab(parent, onCloseOfferAction);
        visual.Init(characterID, oldPrice, newPrice, OnBuyDiscountedCharacterButtonClicked);
    }

    List<int> GetAvailableToBuyCharactersWithCurrentCash()
    {
        // Returns StoredDataHelper's list as is; this method applies no coin filter of its own.
        var available = StoredDataHelper.GetAvailableToBuyCharacters();
        return available;
    }

    int GetDiscountedPrice(int defaultPrice)
    {
        // Cast truncates toward zero. Example: 1500 gives 750, and 999 gives 499.5, which becomes
        // 499.
        return (int)(defaultPrice * PRICE_MULTIPLIER);
    }

    void OnBuyDiscountedCharacterButtonClicked()
    {
        JalvoVio.AdAdapter.Instance.ShowRewardedVideo(OnRewardedAdFullyWatched);
    }

    void OnRewardedAdFullyWatched(bool wasFullyWatched)
    {
        // An ad that was not fully watched changes nothing, and the offer stays open.
        if (wasFullyWatched)
        {
            StoredDataHelper.SetCharacterBought(characterID);
            Character.LogEvent(characterID, newPrice, true);
            CharacterBought.LogEvent();
            StoredData.CloudData.Coins -= newPrice;
            DeviceData.SelectedCharacter = characterID;
            SoundManager.Instance.PlayCharacterSelectCustom(characterID);
            visual.OnRewardedVideoFullyWatched();
        }
    }
}
