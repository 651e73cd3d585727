/*
 * Offers a free gum once at least five games are played, no more than one gum is owned, and the
 * quest is not at or past its maximum. Claiming opens the shop's gum machine for world 0 with true
 * as the flag.
 */
using UnityEngine;

public class GumFreeOfferManager : IOfferManager
{
    int gamesRequired = 5;

    System.Action<int, bool> openGumMachineInShopAction;

    public override bool IsReady()
    {
        bool anyGumBought = WasAnyGumBought();
        if (anyGumBought)
            return false;

        bool correctGames = DidPlayCorrectNumberOfGames();
        if (!correctGames)
            return false;

        bool questCompleting = IsQuestCompleting();
        if (questCompleting)
            return false;

        return true;
    }

    public override void Show(Transform parent, System.Action onCloseOfferAction, System.Action<int, bool> openGumMachineInShopAction)
    {
        this.openGumMachineInShopAction = openGumMachineInShopAction;

        var visual = (GumFreeOfferVisual)SpawnPrefab(parent, onCloseOfferAction);
        visual.Init(OnClaimFreeGumButtonClicked);
    }

    bool WasAnyGumBought()
    {
        // Count > 1, so owning exactly one gum still counts as none bought.
        return StoredData.CloudData.GumsBought.Count > 1;
    }

    bool DidPlayCorrectNumberOfGames()
    {
        return StoredData.CloudData.GamesPlayed >= gamesRequired;
    }

    bool IsQuestCompleting()
    {
        // Example: progress 10 of max 10 counts as completing and blocks the offer.
        return StoredData.CloudData.QuestCurrentProgress >= StoredData.CloudData.QuestMaxProgress;
    }

    void OnClaimFreeGumButtonClicked()
    {
        int gumMachineWorldID = 0;
        openGumMachineInShopAction(gumMachineWorldID, true);
    }
}
