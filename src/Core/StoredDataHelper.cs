/*
 * Static queries and updates that combine the player's saved cloud data with the content
 * databases. World unlocking sits at the centre: characters and gums are listed only from worlds
 * that are available and unlocked, so most lists, costs and counts depend on IsWorldUnlocked and
 * on the order of AvailableWorlds. Purchases of gums and characters go through SetGumBought and
 * SetCharacterBought, which add each id once and raise the static events. Prices are read from the
 * economy experiment data by world order index and by position inside a world.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;

public class StoredDataHelper
{
    public static bool IsCharacterBought(int characterID)
    {
        return StoredData.CloudData.CharactersBought.Contains(characterID);
    }

    public static bool IsGumBought(int gumID)
    {
        return StoredData.CloudData.GumsBought.Contains(gumID);
    }

    public static int GetGumWorldID(int gumID)
    {
        foreach (int worldID in DBs.AvailableContentDB.AvailableWorlds)
        {
            // WorldGumsRelations is indexed by the world id itself; the first available world that
            // lists the gum wins.
            if (DBs.WorldGumsRelationsDB.WorldGumsRelations[worldID].GumIDs.Contains(gumID))
            {
                return worldID;
            }
        }

        Debug.LogError(string.Format("Gum {0} is not availalble in available worlds!", gumID));

        // A gum in no available world is logged and gives 0.
        return 0;
    }

    public static int GetWorldOrderIndex(int worldID)
    {
        // Gives -1 for a world that is not among the available worlds.
        return DBs.AvailableContentDB.AvailableWorlds.IndexOf(worldID);
    }

    public static bool IsWorldComingSoon(int worldID)
    {
        return DBs.AvailableContentDB.ComingSoonWorlds.Contains(worldID);
    }

    /// <summary>
    /// The checks run in order: coming-soon worlds are always locked, even at a high enough level;
    /// the first available world is always unlocked; reaching the required level unlocks; otherwise
    /// every character and every gum of the previous world must be bought. Example: if the level is
    /// too low and the previous world has three characters with two bought, the result is false.
    /// </summary>
    public static bool IsWorldUnlocked(int worldID)
    {
        if (DBs.AvailableContentDB.ComingSoonWorlds.Contains(worldID))
        {
            return false;
        }

        if (worldID == DBs.AvailableContentDB.AvailableWorlds[0])
        {
            return true;
        }

        if (DBs.WorldStatsDB.GetRequiredLevel(worldID) <= GetCurrentLevel())
        {
            return true;
        }

        int previousWorldID = DBs.AvailableContentDB.GetPreviousWorld(worldID);

        foreach (int characterID in DBs.WorldCharactersRelationsDB.GetWorldCharacters(previousWorldID))
        {
            if (!IsCharacterBought(characterID))
            {
                return false;
            }
        }

        foreach (int gumID in DBs.WorldGumsRelationsDB.GetWorldGumIDs(previousWorldID))
        {
            if (!IsGumBought(gumID))
            {
                return false;
            }
        }

        return true;
    }

    public static List<int> GetUnlockedWorldsList()
    {
        List<int> unlockedWorlds = new List<int>();
        int availableWorldsCount = DBs.AvailableContentDB.AvailableWorlds.Count;
        for (int i = 0; i < availableWorldsCount; i++)
        {
            if (IsWorldUnlocked(DBs.AvailableContentDB.AvailableWorlds[i]))
            {
                unlockedWorlds.Add(DBs.AvailableContentDB.AvailableWorlds[i]);
            }
            else
            {
                // Stops at the first locked world, so the result is an unbroken prefix: for worlds
                // A, B, C with only B locked, just [A] is returned.
                break;
            }
        }
        return unlockedWorlds;
    }

    public static int GetCurrentLevel()
    {
        return GetLevelForExperienceCount(StoredData.CloudData.Exp);
    }

    /// <summary>
    /// The loop walks ExperienceInfos in order and stops at the first entry the experience doesn't
    /// reach, so the entries must be sorted by ExpRequired. Example: entries (level 1, 0), (level
    /// 2, 100), (level 3, 250) and 180 exp give level 2; less experience than every entry gives 1.
    /// </summary>
    public static int GetLevelForExperienceCount(int exp)
    {
        int result = 1;
        List<ExperienceInfo> experienceInfos = DBs.ExperienceSettingsDB.ExperienceInfos;
        for (int i = 0; i < experienceInfos.Count; i++)
        {
            if (experienceInfos[i].ExpRequired <= exp)
            {
                result = experienceInfos[i].Level;
            }
            else
            {
                break;
            }
        }
        return result;
    }

    public static bool IsMaxLevel()
    {
        // Last throws on an empty ExperienceInfos list.
        return GetCurrentLevel() >= DBs.ExperienceSettingsDB.ExperienceInfos.Last().Level;
    }

    public static int GetLevelUpCoinReward(int levelBefore, int levelAfter)
    {
        // The coin reward equals the difference in total experience between the two levels: totals
        // of 100 and 250 give 150.
        return DBs.ExperienceSettingsDB.GetTotalExpRequiredForLevel(levelAfter) - DBs.ExperienceSettingsDB.GetTotalExpRequiredForLevel(levelBefore);
    }

    public static int GetNextUnlockedGum(int gumID)
    {
        if (!IsGumBought(gumID))
        {
            Debug.LogError("This gum itself is not unlocked!");
        }

        // Builds the bought gums of unlocked worlds in world order, the same order GetGums(true)
        // gives.
        List<int> availableGums = new List<int>();
        foreach (int worldID in DBs.AvailableContentDB.AvailableWorlds)
        {
            availableGums.AddRange(GetGumsInWorld(worldID, true));
        }

        int currentGumIndex = availableGums.IndexOf(gumID);
        // A gum missing from the list gives IndexOf -1, so the first bought gum is returned; the
        // last gum gets no successor and is returned unchanged.
        int newGumIndex = currentGumIndex + 1;

        if (newGumIndex >= 0 && newGumIndex < availableGums.Count)
        {
            return availableGums[newGumIndex];
        }

        Debug.Log("Cannot find next unlocked gum");
        return gumID;
    }

    public static int GetPreviousUnlockedGum(int gumID)
    {
        if (!IsGumBought(gumID))
        {
            Debug.LogError("This gum itself is not unlocked!");
        }

        List<int> availableGums = new List<int>();
        foreach (int worldID in DBs.AvailableContentDB.AvailableWorlds)
        {
            availableGums.AddRange(GetGumsInWorld(worldID, true));
        }

        int currentGumIndex = availableGums.IndexOf(gumID);
        // A missing gum gives index -2 and the first gum gives -1; both fail the range check and
        // return gumID unchanged.
        int newGumIndex = currentGumIndex - 1;

        if (newGumIndex >= 0 && newGumIndex < availableGums.Count)
        {
            return availableGums[newGumIndex];
        }

        Debug.Log("Cannot find previous unlocked gum");
        return gumID;
    }

    public static bool AreAllGumsFromWorldBought(int worldID)
    {
        foreach (int gumID in DBs.WorldGumsRelationsDB.GetWorldGumIDs(worldID))
        {
            if (!IsGumBought(gumID))
            {
                return false;
            }
        }

        return true;
    }

    public static void RandomizeCharacter()
    {
        List<int> allCharacters = StoredData.CloudData.CharactersBought.ToList();
        int newCharacter = DeviceData.SelectedCharacter;

        // With two or more bought characters it picks again until the pick differs from the
        // selected one; with fewer, the selected character is kept.
        if (allCharacters.Count >= 2)
        {
            while (newCharacter == DeviceData.SelectedCharacter)
            {
                newCharacter = allCharacters.RandomElement();
            }
        }

        DeviceData.RandomSelectedCharacter = newCharacter;
    }

    public static void RandomizeWorld()
    {
        List<int> allWorlds = GetUnlockedWorldsList();

        // Draws only from the unlocked prefix of worlds that GetUnlockedWorldsList returns.
        DeviceData.RandomSelectedWorld = allWorlds.RandomElement();
    }

    public static void SetGumBought(int gumID)
    {
        // Only a first purchase adds the id and raises OnGumBought; buying again does nothing.
        if (!IsGumBought(gumID))
        {
            StoredData.CloudData.GumsBought.Add(gumID);
            OnGumBought.Invoke(gumID);
        }
    }

    public static void SetCharacterBought(int characterID)
    {
        // Only a first purchase adds the id and raises OnCharacterBought; buying again does
        // nothing.
        if (!IsCharacterBought(characterID))
        {
            StoredData.CloudData.CharactersBought.Add(characterID);
            OnCharacterBought.Invoke(characterID);
        }
    }

    public static List<int> GetCharacters(bool bought)
    {
        // The result follows world order, then the order of characters inside each world, and
        // skips locked worlds.
        List<int> result = new List<int>();

        foreach (int worldID in DBs.AvailableContentDB.AvailableWorlds)
        {
            result.AddRange(GetCharactersInWorld(worldID, bought));
        }

        return result;
    }

    public static int GetCharacterWorldID(int characterID)
    {
        foreach (int worldID in DBs.AvailableContentDB.AvailableWorlds)
        {
            if (DBs.WorldCharactersRelationsDB.GetWorldCharacters(worldID).Contains(characterID))
            {
                return worldID;
            }
        }

        Debug.LogError(string.Format("Character {0} is not availalble in available worlds!", characterID));

        return 0;
    }

    public static List<int> GetCharactersInWorld(int worldID, bool bought)
    {
        List<int> charactersList = new List<int>();

        // A world that is not available or still locked yields an empty list; otherwise bought
        // picks either the owned or the unowned characters.
        if (DBs.AvailableContentDB.AvailableWorlds.Contains(worldID) && IsWorldUnlocked(worldID))
        {
            foreach (int characterID in DBs.WorldCharactersRelationsDB.GetRelationByWorldID(worldID).CharacterIDs)
            {
                if (bought == IsCharacterBought(characterID))
                {
                    charactersList.Add(characterID);
                }
            }
        }

        return charactersList;
    }

    public static int GetCharacterIndex(int characterID)
    {
        int worldID = StoredDataHelper.GetCharacterWorldID(characterID);
        int worldIndex = DBs.AvailableContentDB.AvailableWorlds.IndexOf(worldID);
        int charIndex = DBs.WorldCharactersRelationsDB.GetRelationByWorldID(worldID).CharacterIDs.IndexOf(characterID);

        // The index counts three slots per world: world index 2 and character index 1 give 7.
        return worldIndex * 3 + charIndex;
    }

    public static bool IsCharacterAvailable(int characterID)
    {
        foreach (int worldID in DBs.AvailableContentDB.AvailableWorlds)
        {
            if (DBs.WorldCharactersRelationsDB.GetWorldCharacters(worldID).Contains(characterID))
            {
                return true;
            }
        }

        return false;
    }

    public static int GetGumIndex(int gumID)
    {
        int worldID = StoredDataHelper.GetGumWorldID(gumID);
        int worldIndex = DBs.AvailableContentDB.AvailableWorlds.IndexOf(worldID);
        int gumIndex = DBs.WorldGumsRelationsDB.GetRelationByWorldID(worldID).GumIDs.IndexOf(gumID);

        // The index counts six slots per world: world index 1 and gum index 4 give 10.
        return worldIndex * 6 + gumIndex;
    }

    public static List<int> GetGums(bool bought)
    {
        List<int> result = new List<int>();

        foreach (int worldID in DBs.AvailableContentDB.AvailableWorlds)
        {
            result.AddRange(GetGumsInWorld(worldID, bought));
        }

        return result;
    }

    public static List<int> GetGumsInWorld(int worldID, bool bought)
    {
        List<int> gumsList = new List<int>();

        if (DBs.AvailableContentDB.AvailableWorlds.Contains(worldID) && IsWorldUnlocked(worldID))
        {
            foreach (int gumID in DBs.WorldGumsRelationsDB.GetRelationByWorldID(worldID).GumIDs)
            {
                if (bought == IsGumBought(gumID))
                {
                    gumsList.Add(gumID);
                }
            }
        }

        return gumsList;
    }

    public static int GetGumCost(int gumID)
    {
        foreach (int worldID in DBs.AvailableContentDB.AvailableWorlds)
        {
            // Only unbought gums in unlocked worlds are searched, so a bought gum or one in a
            // locked world is logged and costs 0; every gum in a world shares that world's price.
            if (GetGumsInWorld(worldID, false).Contains(gumID))
            {
                return GetGumPriceByWorldID(worldID);
            }
        }

        Debug.LogError(string.Format("Gum {0} is not availalble in available content!", gumID));

        return 0;
    }

    public static int GetHighestUnlockedWorldOrder()
    {
        List<int> allWorlds = DBs.AvailableContentDB.AvailableWorlds;
        // Scans from the last available world backwards and returns the order index of the first
        // unlocked world it meets.
        for (int i = allWorlds.Count - 1; i >= 0; i--)
        {
            if (IsWorldUnlocked(allWorlds[i]))
            {
                return i;
            }
        }

        // Reached only when no available world is unlocked.
        throw new Exception("All worlds are locked ! ");
    }

    public static int GetBestCoinMultiplierInBoughtGums()
    {
        // Max throws on an empty sequence, so at least one gum must be bought.
        return GetGums(true).Max(x => DBs.GumStatsDB.GetInfoByGumID(x).Coins);
    }

    public static int GetBestPointsMultiplierInBoughtGums()
    {
        return GetGums(true).Max(x => DBs.GumStatsDB.GetInfoByGumID(x).Points);
    }

    public static List<int> GetAvailableToBuyGums()
    {
        List<int> result = GetGums(false);
        for (int i = 0; i < result.Count; i++)
        {
            if (StoredData.CloudData.Coins < GetGumCost(result[i]))
            {
                result.RemoveAt(i);
                // After a removal the next element moves into slot i, so i is stepped back to
                // check that slot again; otherwise the element after each removed one would be
                // skipped.
                i--;
            }
        }

        return result;
    }

    public static int GetCharacterCost(int characterID)
    {
        foreach (int worldID in DBs.AvailableContentDB.AvailableWorlds)
        {
            // As with gums, only unbought characters in unlocked worlds are priced; any other
            // character is logged and costs 0.
            if (GetCharactersInWorld(worldID, false).Contains(characterID))
            {
                return GetCharacterPriceByCharacterID(characterID);
            }
        }

        Debug.LogError(string.Format("Character {0} is not availalble in available content!", characterID));

        return 0;
    }

    public static List<int> GetAvailableToBuyCharacters()
    {
        List<int> result = GetCharacters(false);
        for (int i = 0; i < result.Count; i++)
        {
            if (StoredData.CloudData.Coins < GetCharacterCost(result[i]))
            {
                result.RemoveAt(i);
                i--;
            }
        }

        return result;
    }

    public static void BuyInApp(InAppProduct product)
    {
        StoredData.CloudData.IAppsBought.Add((int)product);
    }

    public static bool IsInAppBought(InAppProduct product)
    {
        return StoredData.CloudData.IAppsBought.Contains((int)product);
    }

    public static bool IsVip()
    {
        return IsInAppBought(InAppProduct.Vip);
    }

    /// <summary>
    /// VIP counts as no-ads as well as the NoAds product itself.
    /// </summary>
    public static bool HasNoAds()
    {
        return (IsInAppBought(InAppProduct.Vip) || IsInAppBought(InAppProduct.NoAds));
    }

    public static List<InAppProduct> GetInAppsAvailableToBuy()
    {
        List<InAppProduct> availableToBuy = new List<InAppProduct>();

        foreach (InAppInfo element in DBs.InAppDB.InAppInfos)
        {
            // Consumables and subscriptions are always offered; any other product is offered only
            // until it is bought.
            if (element.ProductType == ProductType.Consumable || element.ProductType == ProductType.Subscription)
            {
                availableToBuy.Add(element.Product);
            }
            else if(!StoredDataHelper.IsInAppBought(element.Product))
            {
                availableToBuy.Add(element.Product);
            }
        }

        // NoAds is hidden from VIP owners, because HasNoAds already treats VIP as no-ads.
        if(StoredDataHelper.IsInAppBought(InAppProduct.Vip) && availableToBuy.Contains(InAppProduct.NoAds))
        {
            availableToBuy.Remove(InAppProduct.NoAds);
        }

        return availableToBuy;
    }

    public static int GetCharacterPriceByCharacterID(int characterID)
    {
        // The character must belong to some relation, otherwise Find gives null and the next line
        // throws.
        WorldCharactersRelation charactersRelation = DBs.WorldCharactersRelationsDB.WorldCharactersRelations.Find(x => x.CharacterIDs.Contains(characterID));
        int worldID = charactersRelation.WorldID;
        int worldOrderIndex = DBs.AvailableContentDB.AvailableWorlds.IndexOf(worldID);
        int characterIndex = charactersRelation.CharacterIDs.IndexOf(characterID);
        // The price depends on the world's order index and the character's position in that world;
        // a world that is not available gives order index -1.
        return FenleZa.ExperimentsManager.Instance.GetEconomyExperimentData().GetCharPriceByOrder(worldOrderIndex, characterIndex);
    }

    public static int GetGumPriceByWorldID(int worldID)
    {
        int worldOrderIndex = DBs.AvailableContentDB.AvailableWorlds.IndexOf(worldID);
        return FenleZa.ExperimentsManager.Instance.GetEconomyExperimentData().GetGumPriceByOrder(worldOrderIndex);
    }

    /// <summary>
    /// Both events start as no-op delegates, so Invoke needs no null check; subscribers add their
    /// handlers with +=.
    /// </summary>
    public static Action<int> OnGumBought = a => { };
    public static Action<int> OnCharacterBought = a => { };
}
