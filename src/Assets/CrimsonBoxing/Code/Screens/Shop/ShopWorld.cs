/*
 * Displays one world card in the shop's worlds tab, filled from the database by world ID with
 * characters, gums, title and background. RefreshState reads unlock, coming-soon and purchase
 * state and sets the header and locked info. SetSelection then uses the stored unlock flag to show
 * selection markers, so it should run after RefreshState. Selecting an unlocked world writes it to
 * DeviceData and asks ShopContentWorlds to refresh every card's selection.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ShopWorld : MonoBehaviour
{
    [SerializeField]
    ShopContentWorlds shopContentWorlds;

    [SerializeField]
    int worldID = -1;

    [SerializeField]
    TextMeshProUGUI worldTitle;
    [SerializeField]
    Image worldBg;
    [SerializeField]
    Image header;

    [SerializeField]
    GameObject selected;
    [SerializeField]
    GameObject deselected;
    [SerializeField]
    GameObject lockedInfo;
    [SerializeField]
    GameObject comingSoonObject;

    
    [SerializeField]
    TextMeshProUGUI requiredLevelText;    
    [SerializeField]
    TextMeshProUGUI unlockByContentText;

    [SerializeField]
    ShopCharacter[] characters;
    [SerializeField]
    ShopGum[] gums;

    bool isUnlocked;

    /// <summary>
    /// Configures the card's static content; the UI arrays must already match the database counts.
    /// </summary>
    public void Load(int worldID, ShopContentWorlds shopContentWorlds)
    {
        this.shopContentWorlds = shopContentWorlds;
        this.worldID = worldID;

        WorldVisualInfo visualInfo = DBs.WorldVisualsDB.GetVisualByWorldID(worldID);
        WorldCharactersRelation relation = DBs.WorldCharactersRelationsDB.GetRelationByWorldID(worldID);

        SetupCharacters(visualInfo.WorldID, relation);
        SetupGums(DBs.WorldGumsRelationsDB.GetRelationByWorldID(worldID));
        SetWorldTitle(visualInfo.Name);
        SetWorldBg(visualInfo.ShopBG);
    }

    /// <summary>
    /// Initializes and unloads the character slots separately from Load, so card content can
    /// persist while character visuals come and go.
    /// </summary>
    public void Load()
    {
        foreach (var character in characters)
        {
            character.Init();
        }
    }

    public void Unload()
    {
        foreach (var character in characters)
        {
            character.UnloadCharacter();
        }
        
    }

    void SetWorldTitle(string worldName)
    {
        worldTitle.text = worldName;
    }
    void SetWorldBg(Sprite sprite)
    {
        worldBg.sprite = sprite;
    }
    void SetupCharacters(int worldID, WorldCharactersRelation worldCharactersRelation)
    {
        List<int> characterIds = worldCharactersRelation.CharacterIDs;

        // On a count mismatch, no slot is assigned and the slots keep their previous IDs.
        if (characters.Length != characterIds.Count)
        {
            Debug.LogError("Character counts in DB and UI does not match! Cannot set up characters on UI.");
            return;
        }

        for (int j = 0; j < characterIds.Count; j++)
        {
            characters[j].SetCharacter(characterIds[j]);
        }
    }
    void SetupGums(WorldGumsRelation worldGumsRelation)
    {
        List<int> gumIds = worldGumsRelation.GumIDs;
        if (gumIds.Count != gums.Length)
        {
            Debug.LogError("Gum counts in DB and UI does not match! Cannot set up gums on UI.");
            return;
        }

        for (int i = 0; i < gumIds.Count; i++)
        {
            var gumValueVisualInfo = DBs.GumVisualsDB.GetInfoByGumID(gumIds[i]);
            gums[i].Setup(gumIds[i], gumValueVisualInfo.Icon, null);
        }
    }

    /// <summary>
    /// Random world mode hides both markers but lights the characters of every unlocked world.
    /// </summary>
    public void SetSelection()
    {
        bool isThisWorldSelected = worldID == DeviceData.SelectedWorld;
        bool isRandom = DeviceData.IsRandomWorld;

        selected.SetActive(isThisWorldSelected && !isRandom);
        // The deselected marker appears only on unlocked, unselected worlds outside random mode.
        deselected.SetActive(!isThisWorldSelected && !isRandom && isUnlocked);

        for (int i = 0; i < characters.Length; i++)
        {
            characters[i].SetSelected((isThisWorldSelected || isRandom) && isUnlocked, isUnlocked);
        }
    }

    public void RefreshState()
    {        
        SetState(StoredDataHelper.IsWorldUnlocked(worldID));
        SetCharacters();
        SetGums();
    }

    void SetState(bool isUnlocked)
    {
        this.isUnlocked = isUnlocked;
        lockedInfo.SetActive(!isUnlocked);

        // Coming soon overrides both locked and unlocked presentation: it uses a fixed header
        // color and hides locked info, while isUnlocked is still stored above.
        if (StoredDataHelper.IsWorldComingSoon(worldID))
        {
            Debug.Log("Coming soon");
            header.color = new Color(0.3f, 0.33f, 0.74f, 1);
            comingSoonObject.SetActive(true);

            lockedInfo.SetActive(false);
            return;
        }
        comingSoonObject.SetActive(false);

        if (isUnlocked) 
        {
            SetStateUnlocked(); 
        }
        else
        {
            SetStateLocked();
        }

    }

    void SetStateUnlocked()
    {
        header.color =DBs.WorldVisualsDB.GetVisualByWorldID(worldID).HeaderColor;
    }
    void SetStateLocked()
    {
        // The placeholder {0} is replaced with the name of the world that must be completed;
        // required level is shown in its own text.
        string keyString = "<size=50>OR</size>\nCOMPLETE <size=85><COLOR=white>{0}</color></size>\nTO UNLOCK THIS WORLD";

        int previousWorldID = DBs.AvailableContentDB.GetPreviousWorld(worldID);
        string previousWorldName = DBs.WorldVisualsDB.GetVisualByWorldID(previousWorldID).Name;

        int requiredLevel = DBs.WorldStatsDB.GetRequiredLevel(worldID);

        requiredLevelText.text = requiredLevel.ToString();
        unlockByContentText.text = string.Format(keyString, previousWorldName);
        header.color = new Color(0.5f, 0.5f, 0.7f, 1);
    }

    void SetCharacters()
    {
        foreach (var character in characters)
        {
            character.SetBought(StoredDataHelper.IsCharacterBought(character.GetCharacterID()));
        }
    }
    void SetGums()
    {
        for (int i = 0; i < gums.Length; i++)
        {
            if (!StoredDataHelper.IsGumBought(gums[i].GetGumID()))
            {
                gums[i].SetStateInWorldsTab(ShopGumState.Locked);
            }
            else
            {
                gums[i].SetStateInWorldsTab(ShopGumState.Unlocked);
            }
        }
    }
        

    /// <summary>
    /// Does nothing for locked worlds.
    /// </summary>
    public void OnButtonSelectWorld()
    {
        if (isUnlocked)
        {
            DeviceData.IsRandomWorld = false;
            DeviceData.SelectedWorld = worldID;
            shopContentWorlds.RefreshSelection();

            // The milestone is logged only when a world other than the first available world is
            // chosen.
            if (worldID != DBs.AvailableContentDB.AvailableWorlds[0])
            {                
                SelbeDor.Onboarding.Milestones.WorldChanged.LogEvent();
            } 
        }
        
    }
}
