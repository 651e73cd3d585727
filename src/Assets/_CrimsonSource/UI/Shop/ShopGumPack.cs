/*
 * Shows one world's group of gums in the gum tab. Load stores the world ID and the content tab,
 * sets the title and binds each ShopGum slot to the world's gum IDs from the database.
 * RefreshStates then applies the world's coming-soon, unlocked or locked look and sets every
 * slot's state from purchase and selection data. The randomizer machine stays enabled only while
 * fewer than six gums are bought. Clicks from the slots and the machine button go back to
 * ShopContentGums, which opens the randomizer or the info pop-up.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ShopGumPack : MonoBehaviour
{
    [SerializeField] private ShopContentGums shopContentGums = null;
    [SerializeField] private TextMeshProUGUI worldTitle = null;
    [SerializeField] private ShopGum[] gums = null;

    [SerializeField] private Image header = null;
    [SerializeField] private GameObject lockedInfo = null;
    [SerializeField] private TextMeshProUGUI requiredLevelText = null;
    [SerializeField] private TextMeshProUGUI unlockByContentText = null;
    [SerializeField] private GameObject machineDrawInfo = null;
    [SerializeField] private GameObject machineCompletedInfo = null;

    [SerializeField] private GameObject comingSoonObject = null;

    [SerializeField] private Button machineButton = null;

    [SerializeField] private int worldID;

    public void Load(int worldID, ShopContentGums shopContentGums)
    {
        this.shopContentGums = shopContentGums;
        this.worldID = worldID;
        SetWorldTitle(DBs.WorldVisualsDB.GetVisualByWorldID(worldID).Name);
        SetupGums(DBs.WorldGumsRelationsDB.GetRelationByWorldID(worldID));
    }

    private void SetWorldTitle(string worldName)
    {
        worldTitle.text = worldName;
    }

    private void SetupGums(WorldGumsRelation worldGumsRelation)
    {
        List<int> loadedGumIDs = worldGumsRelation.GumIDs;

        // UI slots and database IDs are paired by index, so a count mismatch logs an error and
        // leaves every slot without setup.
        if (loadedGumIDs.Count != gums.Length)
        {
            Debug.LogError("Gum counts in DB and UI does not match! Cannot set up gums on UI.");
            return;
        }

        for (int i = 0; i < loadedGumIDs.Count; i++)
        {
            gums[i].Setup(loadedGumIDs[i], DBs.GumVisualsDB.GetInfoByGumID(loadedGumIDs[i]).Icon, this);
        }
    }
    
    public void RefreshStates()
    {
        // The world look is applied before the gum states; the two steps touch separate objects.
        RefreshWorldState();
        RefreshGumStatesAndMachineButton();
    }

    private void RefreshWorldState()
    {
        bool isUnlocked = StoredDataHelper.IsWorldUnlocked(worldID);
        // Coming soon takes priority over the lock state, and in that branch lockedInfo is left as
        // it was.
        if (StoredDataHelper.IsWorldComingSoon(worldID))
        {
            Debug.Log("Coming soon");
            header.color = new Color(0.3f, 0.33f, 0.74f, 1f);
            comingSoonObject.SetActive(true);
        }
        else
        {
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
    }

    private void SetStateUnlocked()
    {
        lockedInfo.SetActive(false);
        header.color = DBs.WorldVisualsDB.GetVisualByWorldID(worldID).HeaderColor;
    }

    private void SetStateLocked()
    {
        lockedInfo.SetActive(true);

        int requiredLevel = DBs.WorldStatsDB.GetRequiredLevel(worldID);
        // The locked text names the world that GetPreviousWorld returns for this world.
        string requiredWorldName = DBs.WorldVisualsDB.GetVisualByWorldID(DBs.AvailableContentDB.GetPreviousWorld(worldID)).Name;

        // A format string with TextMesh Pro rich-text tags, where {0} receives the previous
        // world's name.
        const string OR_CONTENT =
            "<size=50>OR</size>" +
            "\nCOMPLETE <size=85><COLOR=white>{0}</color></size>" +
            "\nTO UNLOCK THIS WORLD";

        requiredLevelText.text = requiredLevel.ToString();

        unlockByContentText.text = string.Format(OR_CONTENT, requiredWorldName);

        header.color = new Color(0.5f, 0.5f, 0.7f, 1f);
    }

    private void RefreshGumStatesAndMachineButton()
    {
        int unlockedGumCount = 0;
        // Bought gums count toward unlockedGumCount whether or not they are selected, while
        // unbought gums are set to locked and not counted.
        for (int i = 0; i < gums.Length; i++)
        {
            if (!StoredDataHelper.IsGumBought(gums[i].GetGumID()))
            {
                gums[i].SetStateInGumsTab(ShopGumState.Locked);
                continue;
            }
            if (DeviceData.SelectedGum == gums[i].GetGumID())
            {
                gums[i].SetStateInGumsTab(ShopGumState.Selected);
                unlockedGumCount++;
                continue;
            }
            gums[i].SetStateInGumsTab(ShopGumState.Unlocked);
            unlockedGumCount++;
        }

        // With 6 or more bought gums the machine shows as completed and its button is disabled;
        // with 4 bought, for example, it stays available.
        if (unlockedGumCount >= 6)
        {
            machineDrawInfo.SetActive(false);
            machineCompletedInfo.SetActive(true);
            machineButton.interactable = false;
        }
        else
        {
            machineDrawInfo.SetActive(true);
            machineCompletedInfo.SetActive(false);
            machineButton.interactable = true;
        }
    }

    public void ShowRandomizer()
    {
        // Reached from a locked gum slot, this opens the randomizer as a normal, non-offer
        // purchase.
        shopContentGums.ShowGumRandomizerPopUp(worldID, false, false);
    }

    public void ShowGumInfoPopUp(int gumID)
    {
        shopContentGums.ShowGumInfoPopUp(gumID, false);
    }

    public void OnButtonMachine()
    {
        Debug.Log("Machine clicked");
        // Unlike ShowRandomizer, the machine button checks the database first, and it only logs
        // when every gum of the world is bought.
        if (StoredDataHelper.AreAllGumsFromWorldBought(worldID))
        {
            Debug.Log("Can't randomize any more gums, all are unlocked");
        }
        else
        {
            shopContentGums.ShowGumRandomizerPopUp(worldID, false, false);
        }
    }
}
