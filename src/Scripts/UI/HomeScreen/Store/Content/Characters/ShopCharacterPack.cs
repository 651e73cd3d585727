/*
 * Shows one world's pack in the character shop. Load(worldID, container) reads the world's name,
 * background and character ID list from the DBs and hands one ID to each ShopCharacter slot.
 * Load() and Unload() then create and release the characters' Spine models. RefreshStates sets the
 * header for the coming-soon, locked and unlocked cases and updates each character's bought,
 * selected and buy-button state. The buy and select buttons change stored data and then call back
 * into ShopContentCharacters so it can refresh the shop.
 */
using System.Collections.Generic;
using static SelbeDor.PlayerPerformance.Bought;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Class for handling a world pack in the shop.
/// </summary>
public class ShopCharacterPack : MonoBehaviour
{
    #region Private Fields Exposed In Editor

    [SerializeField]
    ShopContentCharacters shopContentCharacters;
    [SerializeField]
    private TextMeshProUGUI worldTitle;
    [SerializeField]
    private Image worldBg;
    [SerializeField]
    private Image header;
    [SerializeField]
    private GameObject lockedInfo;
    [SerializeField]
    private GameObject comingSoonObject;
    [SerializeField]
    private TextMeshProUGUI requiredLevelText;
    [SerializeField]
    private TextMeshProUGUI unlockByContentText;

    /// <summary>
    /// Slots are matched to the DB's character IDs by index, so their order in the editor must
    /// match the DB list.
    /// </summary>
    [SerializeField]
    private ShopCharacter[] characters;

    [SerializeField] private int worldID;

    #endregion

    #region Private Members

    /// <summary>
    /// ID of the selected character.
    /// </summary>
    private int selectedCharacterID = -1;

    #endregion

    public void Load(int worldID, ShopContentCharacters shopContentCharacters)
    {
        this.shopContentCharacters = shopContentCharacters;
        this.worldID = worldID;
        WorldVisualInfo worldVisualInfo = DBs.WorldVisualsDB.GetVisualByWorldID(worldID);
        WorldCharactersRelation worldCharactersRelation = DBs.WorldCharactersRelationsDB.GetRelationByWorldID(worldID);

        SetWorldTitle(worldVisualInfo.Name);
        SetWorldBg(worldVisualInfo.ShopBG);
        SetupCharacters(worldVisualInfo.WorldID, worldCharactersRelation);
    }

    /// <summary>
    /// Needs SetCharacter to have run through Load(worldID, ...) first, since each slot loads the
    /// model for its assigned ID.
    /// </summary>
    public void Load()
    {
        foreach (ShopCharacter character in characters)
        {
            character.Init();
        }
    }

    public void Unload()
    {
        foreach (ShopCharacter shopCharacter in characters)
        {
            shopCharacter.UnloadCharacter();
        }
    }

    private void SetWorldTitle(string worldName)
    {
        worldTitle.text = worldName;
    }

    private void SetWorldBg(Sprite sprite)
    {
        worldBg.sprite = sprite;
    }

    private void SetupCharacters(int worldID, WorldCharactersRelation worldCharactersRelation)
    {
        List<int> characterIDs = worldCharactersRelation.CharacterIDs;

        // If the counts differ, no slot gets an ID and the slots keep whatever IDs the editor gave
        // them.
        if (characters.Length != characterIDs.Count)
        {
            Debug.LogError("Character counts in DB and UI does not match! Cannot set up characters on UI.");
            return;
        }

        for (int j = 0; j < characterIDs.Count; j++)
        {
            characters[j].SetCharacter(characterIDs[j]);
        }
    }

    public void RefreshStates(int selectedCharacterID)
    {
        bool isWorldUnlocked = StoredDataHelper.IsWorldUnlocked(worldID);
        RefreshWorldState(isWorldUnlocked);
        RefreshCharacterStates(selectedCharacterID, isWorldUnlocked);
    }

    private void RefreshWorldState(bool isWorldUnlocked)
    {
        // Coming soon takes priority over locked and unlocked. This branch leaves lockedInfo as it
        // was.
        if (StoredDataHelper.IsWorldComingSoon(worldID))
        {
            header.color = new Color(0.3f, 0.33f, 0.74f, 1f);
            comingSoonObject.SetActive(true);
        }
        else
        {
            comingSoonObject.SetActive(false);
            if (isWorldUnlocked)
            {
                SetUnlockedState();
            }
            else
            {
                SetLockedState();
            }
        }
    }

    private void SetUnlockedState()
    {
        lockedInfo.SetActive(false);
        header.color = DBs.WorldVisualsDB.GetVisualByWorldID(worldID).HeaderColor;
    }

    private void SetLockedState()
    {
        lockedInfo.SetActive(true);
        int requiredLevel = DBs.WorldStatsDB.GetRequiredLevel(worldID);
        // The locked text offers two ways to unlock: reaching the required level, or completing
        // the world that AvailableContentDB lists before this one.
        int previousWorldID = DBs.AvailableContentDB.GetPreviousWorld(worldID);

        string previousWorldName = DBs.WorldVisualsDB.GetVisualByWorldID(previousWorldID).Name;

        string textFormat = "<size=50>OR</size>\nCOMPLETE <size=85><COLOR=white>{0}</color></size>\nTO UNLOCK THIS WORLD";
        
        unlockByContentText.text = string.Format(textFormat, previousWorldName);
        requiredLevelText.text = requiredLevel.ToString();
        header.color = new Color(0.5f, 0.5f, 0.7f, 1f);
    }

    private void RefreshCharacterStates(int selectedCharacterID, bool isWorldUnlocked)
    {
        this.selectedCharacterID = selectedCharacterID;
        bool isBought = false;
        bool isSelected;
        // In random-character mode, every bought character is shown as selected, as well as the
        // one matching the ID.
        bool isRandomCharacter = DeviceData.IsRandomCharacter;
        for (int i = 0; i < characters.Length; i++)
        {
            isBought = StoredDataHelper.IsCharacterBought(characters[i].GetCharacterID());
            isSelected = selectedCharacterID == characters[i].GetCharacterID();
            // The world state must be set before SetBought, because SetBought redraws the buy
            // button, which reads it.
            characters[i].SetIsWorldUnlocked(isWorldUnlocked);
            characters[i].SetBought(isBought);
            characters[i].SetSelected(isSelected || (isBought && isRandomCharacter), isWorldUnlocked);
        }
    }

    public void OnButtonBuyCharacter(int characterIndex)
    {
        int characterID = characters[characterIndex].GetCharacterID();
        Debug.Log("OnButtonBuyCharacter character: " + characterID);

        int price = StoredDataHelper.GetCharacterPriceByCharacterID(characterID);
        // Without enough coins, nothing happens. For a price of 500, 650 coins leaves 150 after
        // the deduction below.
        if (StoredData.CloudData.Coins >= price)
        {
            StoredDataHelper.SetCharacterBought(characterID);
            characters[characterIndex].SetBought(true);
            Singleton<SoundManager>.Instance.PlayCharacterBought();

            StoredData.CloudData.Coins -= price;
            shopContentCharacters.OnCharacterBought(characterID);

            // Selection runs after the character is stored as bought, since
            // OnButtonSelectCharacter ignores characters that are not bought.
            OnButtonSelectCharacter(characterIndex);
            SelbeDor.PlayerPerformance.Bought.Character.LogEvent(characterID, price, false);
            SelbeDor.Onboarding.Milestones.CharacterBought.LogEvent();
        }
    }

    public void OnButtonSelectCharacter(int characterIndex)
    {
        int characterID = characters[characterIndex].GetCharacterID();
        // Choosing a bought character ends random-character mode and asks the container to refresh
        // the selection shown in the shop.
        if (StoredDataHelper.IsCharacterBought(characterID))
        {
            DeviceData.IsRandomCharacter = false;
            DeviceDataHelper.TryOverrideSelectedGumWithQuestGum();
            DeviceData.SelectedCharacter = characterID;
            Singleton<SoundManager>.Instance.PlayCharacterSelectCustom(characterID);
            shopContentCharacters.RefreshSelection();
        }
    }
}
