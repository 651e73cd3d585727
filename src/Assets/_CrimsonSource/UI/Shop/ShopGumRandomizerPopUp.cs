/*
 * Gum randomizer machine pop-up for one world. Show stores the world, works out the coin and video
 * prices and sets up the two purchase buttons, and for offers it starts a draw at once. A draw can
 * be paid with coins, paid with coins after a rewarded video, or free. Each draw hides the close
 * and purchase controls and gathers the world's unbought gums. A coroutine then picks one, marks
 * it bought and selected, plays the animation and after six seconds closes the pop-up and opens
 * the info pop-up for the won gum. The normal price is deducted before the draw; the video price
 * only after a fully watched video.
 */
using JalvoVio;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static SelbeDor.Onboarding;
using static SelbeDor.PlayerPerformance;
using ButtonState = ButtonStateController.ButtonState;

public class ShopGumRandomizerPopUp : MonoBehaviour
{
    [SerializeField] private ShopContentGums contentGums = null;
    [SerializeField] private Animator anim = null;
    [SerializeField] private TextMeshProUGUI normalPriceText = null;
    [SerializeField] private TextMeshProUGUI videoPriceText = null;
    [SerializeField] private ButtonStateController normalButton = null;
    [SerializeField] private ButtonStateController videoButton = null;
    [SerializeField] private Image rewardGum = null;
    [SerializeField] private Image rewardBall = null;
    [SerializeField] private List<Color> rewardBallColors = null;

    [SerializeField] private GameObject close = null;
    [SerializeField] private Button fadeButton = null;

    /// <summary>
    /// Reused between draws and rebuilt on every draw from the world's unbought gums.
    /// </summary>
    private List<GumVisualInfo> randomizedGumPool;
    private int worldID;
    private int normalPrice;
    private int videoPrice;

    private ShopUIEventsListener shopUIEventsListener;

    public void Show(int worldID, bool isOffer, bool isFree)
    {
        this.worldID = worldID;

        gameObject.SetActive(true);
        close.SetActive(true);
        fadeButton.interactable = true;

        SetPrices();
        SetButtons();

        if (isOffer)
        {
            if (isFree)
            {
                // A free offer draws at once without charging coins, and it passes wasDiscounted
                // as true.
                Randomize(true, true);
            }
            else
            {
                // A paid offer goes straight to the rewarded-video path instead of waiting for a
                // button press.
                RandomizeWithVideo();
            }
        }
    }

    private void SetPrices()
    {
        normalPrice = StoredDataHelper.GetGumPriceByWorldID(worldID);
        // Integer division rounds down, so a normal price of 125 gives a video price of 62.
        videoPrice = normalPrice / 2;
    }

    private void SetButtons()
    {
        normalButton.gameObject.SetActive(true);
        videoButton.gameObject.SetActive(true);

        int currentCoins = StoredData.CloudData.Coins;

        SetButtonState(normalButton, currentCoins >= normalPrice);
        // The video button needs both enough coins for the reduced price and a rewarded video that
        // is ready.
        SetButtonState(videoButton, currentCoins >= videoPrice && AdAdapter.Instance.IsRewardedVideoReady());
        normalPriceText.text = normalPrice.ToString();
        videoPriceText.text = videoPrice.ToString();
    }

    private void SetButtonState(ButtonStateController button , bool interactable)
    {
        button.Interactable = interactable;
    }

    public void Init(ShopUIEventsListener shopUIEventsListener)
    {
        this.shopUIEventsListener = shopUIEventsListener;
    }

    private void Randomize(bool wasDiscounted, bool isFree)
    {
        // Close, fade and purchase controls are disabled first so the player cannot close the
        // pop-up or start another draw while the animation runs.
        close.SetActive(false);
        fadeButton.interactable = false;
        normalButton.gameObject.SetActive(false);
        videoButton.gameObject.SetActive(false);

        SetRandomizedGumPool();

        StartCoroutine(RandomizeCoroutine(wasDiscounted, isFree));
    }

    private void SetRandomizedGumPool()
    {
        if (randomizedGumPool is null)
        {
            randomizedGumPool = new List<GumVisualInfo>();
        }

        randomizedGumPool.Clear();

        for (int i = 0; i < DBs.WorldGumsRelationsDB.GetWorldGumIDs(worldID).Count; i++)
        {
            int gumID = DBs.WorldGumsRelationsDB.GetWorldGumIDs(worldID)[i];
            if (!StoredDataHelper.IsGumBought(gumID))
            {
                randomizedGumPool.Add(DBs.GumVisualsDB.GetInfoByGumID(gumID));
            }
        }
    }

    private IEnumerator RandomizeCoroutine(bool wasDiscounted, bool isFree)
    {
        SetRewardBallColor();

        // The int overload of Random.Range excludes its upper bound, so the index stays inside the
        // pool.
        int randomGumIndex = UnityEngine.Random.Range(0, randomizedGumPool.Count);

        int wonGumID = randomizedGumPool[randomGumIndex].GumID;

        if (isFree)
        {
            // A free draw always awards gum ID 2 in place of the random pick.
            wonGumID = 2;
        }

        // The won gum is saved as bought and selected before the animation plays.
        StoredDataHelper.SetGumBought(wonGumID);
        DeviceData.SelectedGum = wonGumID;

        rewardGum.sprite = DBs.GumVisualsDB.GetInfoByGumID(wonGumID).Icon;
        anim.SetTrigger("Randomize");

        // The logged price follows wasDiscounted, so a free draw is logged with the video price.
        Bought.Gum.LogEvent(wonGumID, wasDiscounted ? videoPrice : normalPrice, wasDiscounted ? true : false);
        Milestones.GumBought.LogEvent();

        float animationLength = 6f;
        // The coroutine waits a fixed six seconds after triggering the animation. It then closes
        // this pop-up and shows the won gum with isFromRandomizer set to true.
        yield return new WaitForSeconds(animationLength);

        Hide();
        contentGums.ShowGumInfoPopUp(wonGumID, true);
    }

    private void SetRewardBallColor()
    {
        rewardBall.color = rewardBallColors.RandomElement();
    }

    public void Hide()
    {
        gameObject.SetActive(false);

        shopUIEventsListener.OnGumRandomizeMachineClosed();
    }

    public void OnButtonClose()
    {
        Hide();
    }

    public void OnButtonRandomizeNormal()
    {
        // Coins are checked again at click time and deducted before the draw, and with too few
        // coins nothing happens.
        if (StoredData.CloudData.Coins >= normalPrice)
        {
            StoredData.CloudData.Coins -= normalPrice;
            Randomize(false, false);
        }
    }

    public void OnButtonRandomizeVideo()
    {
        RandomizeWithVideo();
    }

    private void RandomizeWithVideo()
    {
        // Only the coin balance is checked here; the coins are charged in OnRewardedAdWatched.
        if (StoredData.CloudData.Coins >= videoPrice)
        {
            AdAdapter.Instance.ShowRewardedVideo(OnRewardedAdWatched);
        }
    }

    private void OnRewardedAdWatched(bool wasFullyWatched)
    {
        // An ad that was not fully watched leaves the coins and the pop-up unchanged.
        if (wasFullyWatched)
        {
            StoredData.CloudData.Coins -= videoPrice;
            Randomize(true, false);
        }
    }
}
