/*
 * Rebuilds the shop's three lists of world entries from the content database. LoadShopData first
 * reads the available and coming-soon world IDs. Then, for gums, characters and worlds in turn, it
 * destroys the existing children under the matching parent and creates one prefab per world ID,
 * loading it with that ID and its content tab. Finally it hands the parent to the tab so the tab
 * collects the new components. Available worlds always come before coming-soon ones, each in
 * database order, and ExecuteInEditMode lets the rebuild run in the editor, hence
 * DestroyImmediate.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class ShopDataLoader : MonoBehaviour
{
    [Header("Prefabs"), SerializeField] private ShopGumPack gumPackPrefab = null;
    [SerializeField] private ShopCharacterPack characterPackPrefab = null;
    [SerializeField] private ShopWorld worldPrefab = null;

    [Header("References"), SerializeField] private Transform gumPacksParent = null;
    [SerializeField] private Transform charaterPacksParent = null;
    [SerializeField] private Transform worldPacksParent = null;

    [SerializeField] private ShopContentGums contentGums = null;
    [SerializeField] private ShopContentCharacters contentCharacters = null;
    [SerializeField] private ShopContentWorlds contentWorlds = null;

    /// <summary>
    /// Set by LoadShopData and read by the three Load methods, so those must run after it.
    /// </summary>
    private List<int> availableWorlds;
    private List<int> comingSoonWorlds;

    public void LoadShopData()
    {
        Debug.Log("Loading Shop Data");
        //Get the available and coming soon world Ids
        availableWorlds = DBs.AvailableContentDB.AvailableWorlds;
        comingSoonWorlds = DBs.AvailableContentDB.ComingSoonWorlds;

        LoadGums();
        LoadCharacters();
        LoadWorlds();
    }

    private void LoadGums()
    {
        int packCount = gumPacksParent.childCount;
        // Children are destroyed from the last index down so the remaining indices stay valid as
        // each one is removed.
        for (int i = packCount - 1; i >= 0; i--)
        {
            DestroyImmediate(gumPacksParent.GetChild(i).gameObject);
        }

        //Available
        for (int i = 0; i < availableWorlds.Count; i++)
        {
            var worldID = availableWorlds[i];
            // Each new pack is parented at once, so hierarchy order equals creation order, and
            // FillGumPackList collects the packs in that order.
            Instantiate(gumPackPrefab, gumPacksParent).Load(worldID, contentGums);
        }
        //Coming Soon
        for (int i = 0; i < comingSoonWorlds.Count; i++)
        {
            var worldID = comingSoonWorlds[i];
            Instantiate(gumPackPrefab, gumPacksParent).Load(worldID, contentGums);
        }

        contentGums.FillGumPackList(gumPacksParent);
    }

    /// <summary>
    /// Same layout as LoadGums: old children are cleared, then available worlds are added, then
    /// coming-soon worlds.
    /// </summary>
    private void LoadCharacters()
    {
        int packCount = charaterPacksParent.childCount;
        for (int i = packCount - 1; i >= 0; i--)
        {
            DestroyImmediate(charaterPacksParent.GetChild(i).gameObject);
        }

        //Available
        for (int i = 0; i < availableWorlds.Count; i++)
        {
            var worldID = availableWorlds[i];
            Instantiate(characterPackPrefab, charaterPacksParent).Load(worldID, contentCharacters);
        }
        //Coming Soon
        for (int i = 0; i < comingSoonWorlds.Count; i++)
        {
            var worldID = comingSoonWorlds[i];
            Instantiate(characterPackPrefab, charaterPacksParent).Load(worldID, contentCharacters);
        }


        contentCharacters.FillCharacterPackList(charaterPacksParent);
    }

    /// <summary>
    /// Same layout as LoadGums, but with ShopWorld entries handed to the world tab.
    /// </summary>
    private void LoadWorlds()
    {
        int packCount = worldPacksParent.childCount;
        for (int i = packCount - 1; i >= 0; i--)
        {
            DestroyImmediate(worldPacksParent.GetChild(i).gameObject);
        }

        //Available
        for (int i = 0; i < availableWorlds.Count; i++)
        {
            var worldID = availableWorlds[i];
            Instantiate(worldPrefab, worldPacksParent).Load(worldID, contentWorlds);
        }
        //Coming Soon
        for (int i = 0; i < comingSoonWorlds.Count; i++)
        {
            var worldID = comingSoonWorlds[i];
            Instantiate(worldPrefab, worldPacksParent).Load(worldID, contentWorlds);
        }


        contentWorlds.FillWorldsList(worldPacksParent);
    }
}
