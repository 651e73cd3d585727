/*
 * An inspector record pairing a world ID with its required level.
 */
using System;
using UnityEngine;

[Serializable]
public class WorldStatsInfo
{
    public int WorldID => worldID;
    public int RequiredLevel => requiredLevel;

    [SerializeField] private int worldID;
    [SerializeField] private int requiredLevel;
}
