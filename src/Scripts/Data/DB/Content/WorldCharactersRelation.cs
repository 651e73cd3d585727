/*
 * Links one world to the characters it contains and exposes both as ints.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class WorldCharactersRelation
{
    public int WorldID => (int)worldID;
    /// <summary>
    /// Builds a new list on each read, so editing the result leaves the stored data unchanged.
    /// </summary>
    public List<int> CharacterIDs => characterIDs.Cast<int>().ToList();

    [SerializeField] private WorldVisualInfo.Worlds worldID;
    [SerializeField] private List<CharacterVisualInfo.Characters> characterIDs;
}
