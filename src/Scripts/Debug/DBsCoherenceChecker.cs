/*
 * When it wakes in an editor debug build, validates the content databases reached through DBs and
 * logs each problem as an error without throwing. For every available world it checks that stats,
 * visuals and both relation records exist. For each gum and character listed in those relations,
 * it checks that their stats and visual records exist. It then checks each database's ID column
 * for repeats, and checks that no gum or character ID is listed more than once across all world
 * relations. It only reads data.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DBsCoherenceChecker : MonoBehaviour
{
    /// <summary>
    /// Prepended to every log message so the errors can be filtered.
    /// </summary>
    private const string logMessagePrefix = "DBsCoherenceChecker. ";

    private void Awake()
    {
        // Application.isEditor limits the checks to running inside the editor, where
        // Debug.isDebugBuild is true, so player builds skip them entirely.
        if (Application.isEditor && Debug.isDebugBuild)
        {
            CheckAllExistance();
            CheckAllDuplicates();
        }
    }

	/// <summary>
	/// Looks up each available world in every world-keyed database, so a missing entry is reported
	/// for that world.
	/// </summary>
	private void CheckAllExistance()
    {
        foreach (int worldID in DBs.AvailableContentDB.AvailableWorlds)
        {
            // Find returns null on a miss. Each missing record is logged, and the remaining checks
            // for the same world still run.
            WorldStatsInfo worldStatsInfo = DBs.WorldStatsDB.WorldStatsInfos.Find(x => x.WorldID == worldID);
            if (worldStatsInfo == null)
            {
                Debug.LogError(logMessagePrefix + "WorldStatsInfo not found for worldID:" + worldID);
            }

            WorldVisualInfo worldVisualInfo = DBs.WorldVisualsDB.WorldVisualInfos.Find(x => x.WorldID == worldID);
            if (worldVisualInfo == null)
            {
                Debug.LogError(logMessagePrefix + "WorldVisualInfo not found for worldID:" + worldID);
            }

            WorldGumsRelation worldGumsRelation = DBs.WorldGumsRelationsDB.WorldGumsRelations.Find(x => x.WorldID == worldID);
            if (worldGumsRelation == null)
            {
                Debug.LogError(logMessagePrefix + "WorldGumsRelation not found for worldID:" + worldID);
            }

            // The per-gum checks need the relation's ID list, so they run only when the relation
            // was found.
            if (worldGumsRelation != null)
			{
                foreach (int gumID in worldGumsRelation.GumIDs)
				{
                    // Every gum listed for a world must have both a stats record and a visual
                    // record.
                    GumStatsInfo gumStatsInfo = DBs.GumStatsDB.GumStatsInfos.Find(x => x.GumID == gumID);
                    if (gumStatsInfo == null)
                    {
                        Debug.LogError(logMessagePrefix + "GumStatsInfo not found for gumID:" + gumID);
                    }

                    GumVisualInfo gumVisualInfo = DBs.GumVisualsDB.GumVisualInfos.Find(x => x.GumID == gumID);
                    if (gumVisualInfo == null)
                    {
                        Debug.LogError(logMessagePrefix + "GumVisualInfo not found for gumID:" + gumID);
                    }
                }
            }

            WorldCharactersRelation worldCharactersRelation = DBs.WorldCharactersRelationsDB.WorldCharactersRelations.Find(x => x.WorldID == worldID);
            if (worldCharactersRelation == null)
            {
                Debug.LogError(logMessagePrefix + "WorldCharactersRelation not found for worldID:" + worldID);
            }

            // Characters follow the same pattern as gums: a stats record and a visual record for
            // each listed ID.
            if (worldCharactersRelation != null)
            {
                foreach (int characterID in worldCharactersRelation.CharacterIDs)
                {
                    CharacterStatsInfo characterStatsInfo = DBs.CharacterStatsDB.CharacterStatsInfos.Find(x => x.CharacterID == characterID);
                    if (characterStatsInfo == null)
                    {
                        Debug.LogError(logMessagePrefix + "CharacterStatsInfo not found for characterID:" + characterID);
                    }

                    CharacterVisualInfo characterVisualInfo = DBs.CharacterVisualsDB.CharacterVisualInfos.Find(x => x.CharacterID == characterID);
                    if (characterVisualInfo == null)
                    {
                        Debug.LogError(logMessagePrefix + "CharacterVisualInfo not found for characterID:" + characterID);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Projects each database to its list of IDs, so a duplicate shows up as a repeated int.
    /// </summary>
    private void CheckAllDuplicates()
    {
        // AvailableWorlds is already an int list, so it needs no projection.
        CheckDuplicates(DBs.AvailableContentDB.AvailableWorlds, "AvailableContentDB.AvailableWorlds");
        CheckDuplicates(DBs.CharacterStatsDB.CharacterStatsInfos.Select(x => x.CharacterID).ToList(), "CharacterStatsDB");
        CheckDuplicates(DBs.CharacterVisualsDB.CharacterVisualInfos.Select(x => x.CharacterID).ToList(), "CharacterVisualsDB");
        CheckDuplicates(DBs.GumStatsDB.GumStatsInfos.Select(x => x.GumID).ToList(), "GumStatsDB");
        CheckDuplicates(DBs.GumVisualsDB.GumVisualInfos.Select(x => x.GumID).ToList(), "GumVisualsDB");
        CheckDuplicates(DBs.WorldStatsDB.WorldStatsInfos.Select(x => x.WorldID).ToList(), "WorldStatsDB");
        CheckDuplicates(DBs.WorldVisualsDB.WorldVisualInfos.Select(x => x.WorldID).ToList(), "WorldVisualsDB");
        CheckDuplicates(DBs.WorldCharactersRelationsDB.WorldCharactersRelations.Select(x => x.WorldID).ToList(), "WorldCharactersRelationsDB");
        CheckDuplicates(DBs.WorldGumsRelationsDB.WorldGumsRelations.Select(x => x.WorldID).ToList(), "WorldGumsRelationsDB");

        // Concatenating every world's character IDs makes a character listed in two worlds, or
        // twice in one, show up as a duplicate.
        List<int> allCharacterIDs = new List<int>();
        foreach (WorldCharactersRelation worldCharactersRelation in DBs.WorldCharactersRelationsDB.WorldCharactersRelations)
        {
            allCharacterIDs.AddRange(worldCharactersRelation.CharacterIDs);
        }
        CheckDuplicates(allCharacterIDs, "WorldCharactersRelationsDB->CharacterIDs");

        // Does the same for gums, so each gum belongs to at most one world.
        List<int> allGumIDs = new List<int>();
        foreach (WorldGumsRelation worldGumsRelation in DBs.WorldGumsRelationsDB.WorldGumsRelations)
        {
            allGumIDs.AddRange(worldGumsRelation.GumIDs);
        }
        CheckDuplicates(allGumIDs, "WorldGumsRelationsDB->GumIDs");
    }

    /// <summary>
    /// Logs at most one error per list, using the index and value from
    /// GetNotUniqueElementSearchResult.
    /// </summary>
    private void CheckDuplicates(List<int> list, string listName)
	{
        if (!list.HasUniqueElements())
        {
            UniqueElementsSearchResult duplicateData = list.GetNotUniqueElementSearchResult();
            Debug.LogError(logMessagePrefix + "Duplicates found in " + listName + " index:" + duplicateData.Index + " ID:" + duplicateData.Value);
        }
    }
}
