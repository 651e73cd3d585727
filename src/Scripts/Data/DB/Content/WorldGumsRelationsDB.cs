/*
 * An asset relating worlds to their gums, searchable in both directions.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class WorldGumsRelationsDB : ScriptableObject
{
    public List<WorldGumsRelation> WorldGumsRelations => worldGumsRelations;

    [SerializeField] private List<WorldGumsRelation> worldGumsRelations;

    public WorldGumsRelation GetRelationByWorldID(int worldID)
    {
        // Returns null when no relation has this world ID.
        return worldGumsRelations.Where(x => x.WorldID == worldID).FirstOrDefault();
    }

    public List<int> GetWorldGumIDs(int worldID)
	{
        // An unknown worldID makes the lookup return null, so reading GumIDs throws a
        // NullReferenceException.
        return DBs.WorldGumsRelationsDB.GetRelationByWorldID(worldID).GumIDs;
    }

    /// <summary>
    /// Checks relations in list order and returns the first world whose gums include gumID. Each
    /// check builds a new GumIDs list. If no world matches, it logs an error and returns -1.
    /// </summary>
    public int GetWorldIDByGumID(int gumID)
	{
        foreach (WorldGumsRelation worldGumsRelation in worldGumsRelations)
		{
            if (worldGumsRelation.GumIDs.Contains(gumID))
            {
                return worldGumsRelation.WorldID;
            }
        }
        Debug.LogError("NoWorldIDForGumIdFound!");
        return -1;
    }
}
