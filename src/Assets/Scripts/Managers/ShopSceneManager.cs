/*
 * Drives the shop UI. It initialises the content pages, shows the coin balance, selects tabs, and
 * turns tab swiping off while any pop-up or gum dialog is open. Init prepares state with the
 * canvas hidden. Activate shows the canvas, subscribes to coin changes and loads the contents, and
 * Deactivate undoes these steps. When the shop is opened from a gum offer, Activate opens the gum
 * randomizer in the first content page.
 */
using JalvoVio;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ShopSceneManager : MonoBehaviour, ShopUIEventsListener
{
    [SerializeField] private TextMeshProUGUI coinBalanceText;
    [SerializeField] private ShopTabs tabs;
    [SerializeField] private ShopContent[] contents;
    [SerializeField] private AvailalbleNewContentObserver newContentObserver;
    [SerializeField] private NewContentIndicator newContentIndicator;
    [SerializeField] private PremiumShopPopUp premiumStore;
    [SerializeField] private VipPopUp vipPopup;

    [SerializeField] private Animator anim;
    [SerializeField] private Button[] closeButtons;
    [SerializeField] private GameObject canvas;

    private IShopSceneDirector director;
    private bool openedFromGumOffer;
    private bool isGumOfferFree;
    private int gumOfferWorldID;

    /// <summary>
    /// Only stores the director and hides the canvas; unlike the full overload, it leaves contents,
    /// balance and tab untouched.
    /// </summary>
    public void Init(IShopSceneDirector director)
    {
        this.director = director;        
        canvas.SetActive(false);
    }

    public void Init(IShopSceneDirector director, int tab, bool isGumOffer = false, bool isGumOfferFree = false, int gumWorldId = 0)
    {
        this.director = director;
        this.isGumOfferFree = isGumOfferFree;

        foreach (var content in contents)
        {
            content.Init(this);
        }

        RefreshCurrencyBalance(StoredData.CloudData.Coins);

        SelectTab(tab);

        // Re-enables the close buttons that OnBackButtonClicked disables.
        SetCloseButtonsInteractable(true);

        // Kept until Activate, which uses them to open the gum randomizer.
        openedFromGumOffer = isGumOffer;
        gumOfferWorldID = gumWorldId;
        canvas.SetActive(false);
    }

    public void Activate()
    {
        // Each Activate adds one subscription that Deactivate removes, so the two calls must
        // alternate.
        PlayerDataFacade.OnCoinBalanceChanged += RefreshCurrencyBalance;
        tabs.ActivateSwipeInput();

        canvas.SetActive(true);

        // Reselects the tab the tab bar currently holds as active, now that the canvas is on.
        SelectTab(tabs.ActiveTab);
        foreach (var content in contents)
        {
            content.Load();
        }

        // Assumes the first content page is a ShopContentGums; the cast throws otherwise.
        if (openedFromGumOffer)
        {
            ((ShopContentGums)contents[0]).ShowGumRandomizerPopUp(gumOfferWorldID, true, isGumOfferFree);
        }
    }

    public void Deactivate()
    {
        foreach (var content in contents)
        {
            content.Unload();
        }
        PlayerDataFacade.OnCoinBalanceChanged -= RefreshCurrencyBalance;
        tabs.DeactivateSwipeInput();

        canvas.SetActive(false);
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    public void OnBackButtonClicked()
    {
        // Disabling the close buttons first stops repeated taps from calling BackToStartScene
        // again while the Hide animation plays.
        SetCloseButtonsInteractable(false);
        director.BackToStartScene();
        anim.Play("Hide");
    }

    private void RefreshCurrencyBalance(int balance)
    {
        coinBalanceText.text = balance.ToString();
    }

    private void SelectTab(int tab)
    {
        tabs.SelectTab(tab);
    }

    public void ShowContent(int index)
    {
        // Hides every page, then shows only the one at index and refreshes the new-content markers
        // for it.
        HideAllContent();
        contents[index].Show();
        newContentObserver.Refresh(index);
        newContentIndicator.Refresh();
    }

    private void SetCloseButtonsInteractable(bool isInteractable)
    {
        // Touches only the first two buttons, so the array needs at least two entries.
        closeButtons[0].interactable = isInteractable;
        closeButtons[1].interactable = isInteractable;
    }

    public void ShopPremiumStore()
    {
        premiumStore.Show();
        tabs.DeactivateSwipeInput();
    }

    public void ShowVipPopup()
    {
        vipPopup.Show();
        tabs.DeactivateSwipeInput();
    }

    public void OnPremiumStoreClosed()
    {
        tabs.ActivateSwipeInput();
    }

    public void OnVipPopupClosed()
    {
        tabs.ActivateSwipeInput();
    }

    private void HideAllContent()
    {
        for (int i = 0; i < contents.Length; i++)
        {
            contents[i].Hide();
        }
    }

    void ShopUIEventsListener.OnGumInfoOpened()
    {
        tabs.DeactivateSwipeInput();
    }

    void ShopUIEventsListener.OnGumInfoClosed()
    {
        tabs.ActivateSwipeInput();
    }

    void ShopUIEventsListener.OnGumRandomizeMachineOpen()
    {
        tabs.DeactivateSwipeInput();
    }

    void ShopUIEventsListener.OnGumRandomizeMachineClosed()
    {
        tabs.ActivateSwipeInput();
    }
}
