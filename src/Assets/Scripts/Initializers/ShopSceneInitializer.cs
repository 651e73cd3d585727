/*
 * Forwards shop-scene setup and show or hide requests to the shop manager. Each Init overload maps
 * to a manager Init, and the gum-machine overload always opens on tab 0 and logs the world ID.
 * Activate and Deactivate run the manager call after a delay, but fire the static opened or closed
 * event at once, before the delayed call runs.
 */
using System;
using System.Collections;
using static SelbeDor.PlayerPerformance;
using UnityEngine;

public class ShopSceneInitializer : GenericSceneInitializer<ShopSceneInitializer, IShopSceneDirector, ShopSceneManager>
{
    public static Action OnShopSceneOpened = () => { };
    public static Action OnShopSceneClosed = () => { };

    public void Init(IShopSceneDirector director)
    {
        manager.Init(director);
    }

    public void Init(IShopSceneDirector director, int gumMachineWorldIDToOpen, bool isGumOffer, bool isGumOfferFree)
    {
        manager.Init(director, 0, isGumOffer, isGumOfferFree, gumMachineWorldIDToOpen);
        gumMachineWorldIDToOpen.DebugLog("StoreOpened with gumMachine");
    }

    public void Init(IShopSceneDirector director, int tab)
    {
        manager.Init(director, tab);
    }

    public void Activate(float delay)
    {
        StartCoroutine(DelayCor(delay, manager.Activate));
        OnShopSceneOpened();
    }

    public void Deactivate(float delay)
    {
        StartCoroutine(DelayCor(delay, manager.Deactivate));
        OnShopSceneClosed();
    }

    private IEnumerator DelayCor(float delay, Action action)
    {
        yield return new WaitForSeconds(delay);
        action();
    }
}
