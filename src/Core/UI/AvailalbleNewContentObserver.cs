/*
 * Records what the player has seen on the content tab that is shown, so a new-content indicator
 * can compare against it later. Refresh stores the tab index and writes the affordable gums (0),
 * the affordable characters (1) or the unlocked worlds (2) into DeviceData as strings built with
 * ToString("-"). While the component is enabled, every change in the coin balance runs Refresh
 * again for the same tab, since affordability depends on coins. Index -1, the start value, or any
 * other index writes nothing.
 */
using UnityEngine;

public class AvailalbleNewContentObserver : MonoBehaviour
{
    private int currentIndex = -1;

    private void OnEnable()
    {
        PlayerDataFacade.OnCoinBalanceChanged += OnCoinsBalanceChanged;
    }

    private void OnDisable()
    {
        PlayerDataFacade.OnCoinBalanceChanged -= OnCoinsBalanceChanged;
    }

    private void OnCoinsBalanceChanged(int coins)
    {
        Refresh(currentIndex);
    }

    public void Refresh(int index)
    {
        currentIndex = index;

        if(currentIndex == 0)
        {
            DeviceData.AvailableGumsSeen = StoredDataHelper.GetAvailableToBuyGums().ToString("-");
        }
        else if(currentIndex == 1)
        {
            DeviceData.AvailableCharactersSeen = StoredDataHelper.GetAvailableToBuyCharacters().ToString("-");
        }
        else if(currentIndex == 2)
        {
            DeviceData.WorldsSeenInIndicator = StoredDataHelper.GetUnlockedWorldsList().ToString("-");
        }
    }
}
