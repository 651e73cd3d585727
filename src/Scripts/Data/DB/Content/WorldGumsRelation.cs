/*
 * Links one world to its gums; GumIDs returns a fresh int list on every read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class WorldGumsRelation
{
    public int WorldID => (int)worldID;
    public List<int> GumIDs => gumIDs.Cast<int>().ToList();

    [SerializeField] private WorldVisualInfo.Worlds worldID;
    [SerializeField] private List<GumVisualInfo.Gums> gumIDs;
}
