/*
 * Offers a timed coin gift. On Awake it hides the popup and starts the timer if no claim time is
 * stored yet. It shows the popup once hoursBetweenGifts have passed since the last claim time in
 * cloud data. Claiming resets that time, reschedules the local notification and adds the shown
 * coin amount.
 */
using System;
using JalvoVio;
using UnityEngine;

public class FreeGift : MonoBehaviour
{
    [SerializeField] private GiftPopUp giftPopUp;
    
    [SerializeField] private int hoursBetweenGifts = 24;
    /// <summary>
    /// Set when the popup is shown, and added to the coins on claim.
    /// </summary>
    private int coinsAmount;

    private void Awake()
    {
        giftPopUp.Hide();
        
        if (!StoredData.CloudData.HasLastTimeFreeGiftCollected)
        {
            // Seeding the time with now makes the first gift appear only after a full interval.
            StoredData.CloudData.LastTimeFreeGiftCollected = DateTime.UtcNow;
            // The delay is in seconds; 24 hours gives 24 * 60 * 60 = 86400.
            Singleton<LocalNotificationAdapter>.Instance.ScheduleFreeGiftNotification(hoursBetweenGifts * 60 * 60);
        }

        if (IsTimeToShow())
        {
            Show();
        }
    }

    private void Show()
    {
        // The reward amount comes from the economy experiment data at show time.
        coinsAmount = Singleton<FenleZa.ExperimentsManager>.Instance.GetEconomyExperimentData().GetFreeGiftReward();
        giftPopUp.Show(coinsAmount);
    }

    private DateTime GetTimeToShow()
    {
        return StoredData.CloudData.LastTimeFreeGiftCollected + new TimeSpan(hoursBetweenGifts,0,0);
    }

    private bool IsTimeToShow()
    {
        // Compares UTC times, so changing the device's time zone does not shift when the gift
        // appears.
        return DateTime.UtcNow >= GetTimeToShow();
    }

    public void OnClaimButtonClicked()
    {
        StoredData.CloudData.LastTimeFreeGiftCollected = DateTime.UtcNow;
        Singleton<LocalNotificationAdapter>.Instance.ScheduleFreeGiftNotification(hoursBetweenGifts * 60 * 60);
        StoredData.CloudData.Coins += coinsAmount;
    }
}
