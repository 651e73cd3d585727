/*
 * An asset holding per-world visual records, looked up by world ID.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class WorldVisualsDB : ScriptableObject
{
    public List<WorldVisualInfo> WorldVisualInfos => worldVisualInfos;

    [SerializeField] private List<WorldVisualInfo> worldVisualInfos;

    public WorldVisualInfo GetVisualByWorldID(int worldID)
    {
        // Returns the first record whose world ID matches, or null if there is none.
        return worldVisualInfos.Where(x => x.WorldID == worldID).FirstOrDefault();
    }
}
