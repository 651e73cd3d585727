/*
 * Runs the character tab of the shop. It holds one ShopCharacterPack per world and passes Load and
 * Unload on to each pack. On Show it refreshes the packs, sets the random toggle from the stored
 * flag and scrolls to the pack of the selected character. While the tab is enabled, coin,
 * character-selection and character-purchase events run RefreshStates again. The random toggle
 * writes DeviceData, raises the selection event and then refreshes every pack.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using static SelbeDor.Onboarding;

public class ShopContentCharacters : ShopContent
{
    /// <summary>
    /// Filled by FillCharacterPackList in hierarchy order, and its Count sets the scroll step in
    /// ScrollToSelected.
    /// </summary>
    [SerializeField] private List<ShopCharacterPack> characterPacks = null;
    [SerializeField] private Toggle randomToggle = null;
    [SerializeField] private CharacterUnlockAnim characterUnlockAnim = null;

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable means a hidden or disabled tab stops
    /// reacting to these events.
    /// </summary>
    private void OnEnable()
    {
        PlayerDataFacade.OnCoinBalanceChanged += RefreshStates;
        DeviceData.OnCharacterSelected += RefreshStates;
        StoredDataHelper.OnCharacterBought += RefreshStates;
    }

    private void OnDisable()
    {
        PlayerDataFacade.OnCoinBalanceChanged -= RefreshStates;
        DeviceData.OnCharacterSelected -= RefreshStates;
        StoredDataHelper.OnCharacterBought -= RefreshStates;
    }

    public override void Load()
    {
        foreach (var pack in characterPacks)
        {
            pack.Load();
        }
    }

    public override void Unload()
    {
        foreach (var pack in characterPacks)
        {
            pack.Unload();
        }
    }

    public override void Show()
    {
        base.Show();

        RefreshStates(DeviceData.SelectedCharacter);
        RefreshRandomToggleStatus();
        ScrollToSelected();

        Milestones.CharacterShopOpened.LogEvent();
    }

    public override void ScrollToSelected()
    {
        base.ScrollToSelected();

        int worldID = StoredDataHelper.GetCharacterWorldID(DeviceData.SelectedCharacter);
        int worldOrderIndex = StoredDataHelper.GetWorldOrderIndex(worldID);
        // Maps the world's order index onto the vertical scroll, where 1 is the top. With 5 packs
        // and index 2 the position is 1 - 2/4 = 0.5. The float cast stops the division from
        // truncating to 0.
        scroll.verticalNormalizedPosition = 1f - (float)worldOrderIndex / (characterPacks.Count - 1);
    }

    public override void Hide()
    {
        base.Hide();
    }

    public override void RefreshStates(int selectedCharacter = 0)
    {
        // The base call gets no argument, so the selected character only reaches the packs.
        base.RefreshStates();

        for (int i = 0; i < characterPacks.Count; i++)
        {
            characterPacks[i].RefreshStates(selectedCharacter);
        }
    }

    /// <summary>
    /// Unlike RefreshStates, this reads the selected character from DeviceData instead of taking it
    /// as an argument, and it also resyncs the toggle.
    /// </summary>
    public void RefreshSelection()
    {
        RefreshRandomToggleStatus();

        for (int i = 0; i < characterPacks.Count; i++)
        {
            characterPacks[i].RefreshStates(DeviceData.SelectedCharacter);
        }
    }

    public void FillCharacterPackList(Transform parent)
    {
        characterPacks = parent.GetComponentsInChildren<ShopCharacterPack>().ToList();
    }

    public void OnRandomButtonClicked(bool value)
    {
        // The click sound plays only when the toggle differs from the stored flag, so setting isOn
        // to the value already stored stays silent.
        if (randomToggle.isOn != DeviceData.IsRandomCharacter)
        {
            Singleton<SoundManager>.Instance.PlaySound(SoundType.ButtonClick);
        }
        DeviceData.IsRandomCharacter = value;

        // The quest gum override runs on every toggle change, before any random character is
        // picked.
        DeviceDataHelper.TryOverrideSelectedGumWithQuestGum();

        if (DeviceData.IsRandomCharacter)
        {
            StoredDataHelper.RandomizeCharacter();
        }

        // Raising the selection event directly makes every subscriber react to the possibly new
        // character, including this tab's RefreshStates while it is enabled.
        DeviceData.OnCharacterSelected(DeviceData.SelectedCharacter);
        RefreshSelection();

        Milestones.RandomCharacterEnabled.LogEvent();
    }

    public void OnCharacterBought(int characterID)
    {
        characterUnlockAnim.Show(characterID, null, false);
    }

    private void RefreshRandomToggleStatus()
    {
        randomToggle.isOn = DeviceData.IsRandomCharacter;
    }
}
