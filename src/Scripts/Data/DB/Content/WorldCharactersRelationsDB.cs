/*
 * An asset holding the relations between worlds and their characters, with lookups by world ID.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class WorldCharactersRelationsDB : ScriptableObject
{
    public List<WorldCharactersRelation> WorldCharactersRelations => worldCharactersRelations;

    [SerializeField] private List<WorldCharactersRelation> worldCharactersRelations;

    public WorldCharactersRelation GetRelationByWorldID(int worldID)
    {
        // Returns the first relation whose world matches, or null if there is none.
        return worldCharactersRelations.Where(x => x.WorldID == worldID).FirstOrDefault();
    }

    public List<int> GetWorldCharacters(int worldID)
    {
        // Reads through DBs.WorldCharactersRelationsDB. An unknown worldID yields a null relation
        // here and a NullReferenceException.
        return DBs.WorldCharactersRelationsDB.GetRelationByWorldID(worldID).CharacterIDs;
    }
}
