/*
 * Pop-up that shows a gum's name, icon and stats, comparing them with the currently selected gum.
 * It lets the player step to the previous or next unlocked gum, or select the gum shown. Show sets
 * currentGumID first and then fills the name, stats and arrow buttons from it, so every helper
 * reads the same gum. Init must supply the ShopUIEventsListener before Hide runs, because Hide
 * reports the close to it. Selecting a gum stores it in DeviceData and closes the pop-up.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ShopGumInfoPopUp : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI gumName = null;
    [SerializeField] private Image gumIcon = null;
    [SerializeField] private ShopStatRow statRowPoints = null;
    [SerializeField] private ShopStatRow statRowSpeed = null;
    [SerializeField] private ShopStatRow statRowPerfect = null;
    [SerializeField] private ShopStatRow statRowRange = null;
    [SerializeField] private ShopStatRow statRowCash = null;
    [SerializeField] private GumStatsHeader gumStatsHeader = null;
    [SerializeField] private Button leftButton = null;
    [SerializeField] private Button rightButton = null;
    [SerializeField] private Animator anim = null;

    private ShopUIEventsListener shopUIEventsListener;
    /// <summary>
    /// Stays -1 until the first Show.
    /// </summary>
    private int currentGumID = -1;

    public void Show(int gumID, bool isFromRandomizer)
    {
        gameObject.SetActive(true);

        currentGumID = gumID;
        SetNameAndIcon();
        SetStats();
        SetLeftAndRightInteractable();

        gumStatsHeader.Refresh(gumID);

        // When the pop-up is opened from the randomizer, the animator jumps to the NoFadeIn state;
        // otherwise its current state is left unchanged.
        if (isFromRandomizer)
        {
            anim.Play("NoFadeIn");
        }

        SelbeDor.Onboarding.Milestones.GumStatsOpened.LogEvent();
    }

    public void Hide()
    {
        gameObject.SetActive(false);

        shopUIEventsListener.OnGumInfoClosed();
    }

    public void SetNameAndIcon()
    {
        GumVisualInfo visuals = DBs.GumVisualsDB.GetInfoByGumID(currentGumID);
        gumName.text = visuals.Name;
        gumName.color = DBs.GumVisualsDB.GetInfoByGumID(currentGumID).GumNameColor;
        gumIcon.sprite = visuals.Icon;
    }

    public void Init(ShopUIEventsListener shopUIEventsListener)
    {
        this.shopUIEventsListener = shopUIEventsListener;
    }

    public void SetStats()
    {
        // Each row gets the selected gum's value and the shown gum's value, so when the shown gum
        // is the selected one both values are equal.
        GumStatsInfo selectedGumStats = DBs.GumStatsDB.GetInfoByGumID(DeviceData.SelectedGum);
        GumStatsInfo newGumStats = DBs.GumStatsDB.GetInfoByGumID(currentGumID);

        statRowPoints.SetRow(selectedGumStats.Points, newGumStats.Points);
        statRowSpeed.SetRow(selectedGumStats.Speed, newGumStats.Speed);
        statRowPerfect.SetRow(selectedGumStats.Perfect, newGumStats.Perfect);
        statRowRange.SetRow(selectedGumStats.Range, newGumStats.Range);
        statRowCash.SetRow(selectedGumStats.Coins, newGumStats.Coins);
    }

    public void OnButtonSelect()
    {
        // The quest character override is tried before the new gum is stored.
        DeviceDataHelper.TryOverrideSelectedCharacterWithQuestCharacter();
        DeviceData.SelectedGum = currentGumID;
        Hide();
    }

    public void OnButtonLeft()
    {
        Debug.Log("OnButtonLeft");
        var leftButtonID = StoredDataHelper.GetPreviousUnlockedGum(currentGumID);
        // Stepping re-enters Show, which refills every field and logs the stats milestone again,
        // with no NoFadeIn jump.
        Show(leftButtonID, false);
    }

    public void OnButtonRight()
    {
        Debug.Log("OnButtonRight");
        var rightButtonId = StoredDataHelper.GetNextUnlockedGum(currentGumID);
        Show(rightButtonId, false);
    }

    private void SetLeftAndRightInteractable()
    {
        int previousUnlocked = StoredDataHelper.GetPreviousUnlockedGum(currentGumID);
        int nextUnlocked = StoredDataHelper.GetNextUnlockedGum(currentGumID);

        // Both arrows are reset to interactable first so an arrow disabled for the last gum does
        // not stay disabled.
        leftButton.interactable = true;
        rightButton.interactable = true;
        // When the previous-gum lookup returns the current ID, the left arrow is disabled; the
        // right arrow follows the same rule below.
        if (currentGumID == previousUnlocked)
            leftButton.interactable = false;

        if (currentGumID == nextUnlocked)
            rightButton.interactable = false;
    }
}
