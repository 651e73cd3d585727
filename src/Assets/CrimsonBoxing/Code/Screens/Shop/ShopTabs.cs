/*
 * Manages shop tab selection: it highlights the chosen title, moves the active-tab marker to a
 * configured x position, and asks ShopSceneManager to show that tab's content. Next and previous
 * navigation is bounded by tabPositions. Horizontal swipes can drive it once swipe input is
 * activated.
 */
using TMPro;
using UnityEngine;

public class ShopTabs : MonoBehaviour
{
    [SerializeField]
    ShopSceneManager shopSceneMananger;

    [SerializeField]
    TextMeshProUGUI[] titles;
    [SerializeField]
    Color titleColorOff;
    [SerializeField]
    Color titleColorOn;

    [SerializeField]
    RectTransform activeTab;
    [SerializeField]
    float[] tabPositions;

    bool isSwipeInputEnable;
    int selectedTab;

    public int ActiveTab
    {
        get { return selectedTab; }
    }

    /// <summary>
    /// Index must be valid for both titles and tabPositions; no bounds check happens here.
    /// </summary>
    public void SelectTab(int index)
    {
        SetTitleColor(index);
        SetActiveTab(index);
        shopSceneMananger.ShowContent(index);

        selectedTab = index;
    }
    public void NextTab()
    {
        int newIndex = selectedTab;
        newIndex++;

        // Bounds use tabPositions.Length, so titles must have at least as many entries.
        if (newIndex >= tabPositions.Length)
        {
            Debug.Log("Next tab is not available");
            return;
        }

        SelectTab(newIndex);

        Singleton<SoundManager>.Instance.PlayTabClick();
    }
    public void PreviousTab()
    {
        int newIndex = selectedTab;
        newIndex--;

        if (newIndex < 0)
        {
            Debug.Log("Previous tab is not available");
            return;
        }

        SelectTab(newIndex);
        Singleton<SoundManager>.Instance.PlayTabClick();
    }

    public void ActivateSwipeInput()
    {
        // The flag keeps OnSwipe subscribed to the static event at most once; it must be paired
        // with DeactivateSwipeInput to unsubscribe.
        if (isSwipeInputEnable)
        {
            return;
        }

        SwipeHandler.OnSwipe += OnSwipe;
        isSwipeInputEnable = true;


    }
    public void DeactivateSwipeInput()
    {
        if (!isSwipeInputEnable)
        {
            return;
        }

        SwipeHandler.OnSwipe -= OnSwipe;
        isSwipeInputEnable = false;
    }

    private void SetTitleColor(int index)
    {
        for (int i = 0; i < titles.Length; i++)
        {
            titles[i].color = titleColorOff;
        }
        titles[index].color = titleColorOn;
    }
    private void SetActiveTab(int index)
    {
        activeTab.anchoredPosition = new Vector2(tabPositions[index], activeTab.anchoredPosition.y);
    }


    /// <summary>
    /// A left swipe advances to the next tab and a right swipe goes back; vertical swipes are
    /// ignored.
    /// </summary>
    private void OnSwipe(SwipeDirection direction)
    {
        switch (direction)
        {
            case SwipeDirection.Left:
                NextTab();
                break;
            case SwipeDirection.Right:
                PreviousTab();
                break;
            case SwipeDirection.Up:
                break;
            case SwipeDirection.Down:
                break;
            default:
                break;
        }
    }
}
