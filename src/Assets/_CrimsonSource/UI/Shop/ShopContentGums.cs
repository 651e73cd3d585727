/*
 * Runs the gum tab of the shop. It owns one ShopGumPack per world plus the gum info and randomizer
 * pop-ups, and it routes pack clicks to those pop-ups. It also tells the ShopUIEventsListener when
 * a pop-up opens or closes. Init must run before Show, because Show hides both pop-ups and their
 * Hide methods report to the listener that Init hands them. While the tab is enabled, gum
 * selection and purchase events refresh every pack.
 */
using System.Collections.Generic;
using System.Linq;
using static SelbeDor.Onboarding;
using UnityEngine;

public class ShopContentGums : ShopContent
{
    [SerializeField] private ShopGumInfoPopUp gumInfoPopUp = null;
    [SerializeField] private ShopGumRandomizerPopUp gumRandomizerPopUp = null;
    [SerializeField] private List<ShopGumPack> gumPacks = null;

    private void OnEnable()
    {
        DeviceData.OnGumSelected += RefreshStates;
        StoredDataHelper.OnGumBought += RefreshStates;
    }

    private void OnDisable()
    {
        DeviceData.OnGumSelected -= RefreshStates;
        StoredDataHelper.OnGumBought -= RefreshStates;
    }

    public override void Init(ShopUIEventsListener shopUIEventsListener)
    {
        // The listener is passed on to both pop-ups here, which is why this must come before any
        // Show or Hide call.
        base.Init(shopUIEventsListener);

        gumInfoPopUp.Init(shopUIEventsListener);
        gumRandomizerPopUp.Init(shopUIEventsListener);
    }

    public override void Show()
    {
        base.Show();

        // Packs are refreshed and both pop-ups closed before scrolling, so reopening the tab never
        // shows a pop-up left over from an earlier visit.
        RefreshStates();
        HideGumInfoPopUp();
        HideGumRandomizerPopUp();
        ScrollToSelected();

        Milestones.GumShopOpened.LogEvent();
    }

    public override void ScrollToSelected()
    {
        base.ScrollToSelected();

        int worldID = StoredDataHelper.GetGumWorldID(DeviceData.SelectedGum);
        int worldOrderIndex = StoredDataHelper.GetWorldOrderIndex(worldID);

        // Uses the same mapping as the other tabs: with 3 packs and order index 1 the position is
        // 1 - 1/2 = 0.5.
        scroll.verticalNormalizedPosition = 1f - (float)worldOrderIndex / (gumPacks.Count - 1);
    }

    public override void Hide()
    {
        base.Hide();
    }

    /// <summary>
    /// The selectedGum argument is not used, and no selection value is passed to the packs from
    /// here.
    /// </summary>
    public override void RefreshStates(int selectedGum = 0)
    {
        base.RefreshStates();

        for (int i = 0; i < gumPacks.Count; i++)
        {
            gumPacks[i].RefreshStates();
        }
    }

    public void FillGumPackList(Transform parent)
    {
        gumPacks = parent.GetComponentsInChildren<ShopGumPack>().ToList();
    }

    public void ShowGumInfoPopUp(int gumID, bool isRandomizer)
    {
        gumInfoPopUp.Show(gumID, isRandomizer);
        shopUIEventsListener.OnGumInfoOpened();
    }

    public void HideGumInfoPopUp()
    {
        gumInfoPopUp.Hide();
    }

    public void ShowGumRandomizerPopUp(int worldID, bool isOffer, bool isFree)
    {
        gumRandomizerPopUp.Show(worldID, isOffer, isFree);
        shopUIEventsListener.OnGumRandomizeMachineOpen();
    }

    public void HideGumRandomizerPopUp()
    {
        gumRandomizerPopUp.Hide();
        shopUIEventsListener.OnGumRandomizeMachineClosed();
    }
}
