/*
 * Runs the rating offer, which is ready until the rate button has been pressed once. Show spawns
 * the visual and hands it OnRateMeButtonClicked, which sets the flag and opens the store page for
 * the current platform.
 */
using UnityEngine;

public class RateMeOfferManager : IOfferManager
{
    public override bool IsReady()
    {
        return !DeviceData.RateMeClicked;
    }

    public override void Show(Transform parent, System.Action onCloseOfferAction, System.Action<int, bool> openGumMachineInShopAction)
    {
        // OperatingSystemSupportsNewReview returns false, so the else branch runs and the visual
        // is spawned on every platform.
        if (PlatformRecognition.IsIOSMobile && OperatingSystemSupportsNewReview())
        {
        }
        else
        {
            RateMeOfferVisual rateMeOfferVisual = (RateMeOfferVisual)SpawnPrefab(parent, onCloseOfferAction);
            rateMeOfferVisual.Init(OnRateMeButtonClicked);
        }
    }

    private bool OperatingSystemSupportsNewReview()
    {
        return false;
    }

    private void OnRateMeButtonClicked()
    {
        // The flag is stored before the store opens, so IsReady turns false even if leaving the
        // app interrupts the rest.
        DeviceData.RateMeClicked = true;

        if (PlatformRecognition.IsIOSMobile)
        {
            Application.OpenURL("itms-apps://itunes.apple.com/app/idAPP_STORE_ID");
        }
        else
        {
            Application.OpenURL("market://details?id=com.telrenex.bubblegumhero");
        }
    }
}
