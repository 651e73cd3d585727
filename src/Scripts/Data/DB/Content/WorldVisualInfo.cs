/*
 * Holds the visual data for one world: its name, stats header sprite and header colour. The
 * background sprites are loaded by world name from Resources.
 */
using System;
using UnityEngine;

[Serializable]
public class WorldVisualInfo
{
    public int WorldID => (int)worldID;
    public string Name => name;
    /// <summary>
    /// Each read calls Resources.Load again; the result is not cached.
    /// </summary>
    public Sprite ShopBG => GetSprite("ShopBGs", "Shop BG");
    public Sprite GameBG => GetSprite("GameBGs", "Game BG");
    public Sprite GumStatsHeader => gumStatsHeader;
    public Color HeaderColor => headerColor;

    [SerializeField] private Worlds worldID;
    [SerializeField] private string name;
    [SerializeField] private Sprite gumStatsHeader;
    [SerializeField] private Color headerColor;

    public enum Worlds
    {
        City = 0,
        Gym = 1,
        PinUp = 2,
        Kitchen = 3,
        School = 4,
        Olimpiad = 5,
        Winter = 6,
        Beach = 7
    }

    /// <summary>
    /// Loads Resources/&lt;folder&gt;/&lt;enum name&gt;; for example, Worlds.Gym with "ShopBGs"
    /// loads "ShopBGs/Gym". If that sprite is missing, it logs an error and loads the same folder's
    /// City sprite, which is null if that is absent too.
    /// </summary>
    private Sprite GetSprite(string folderName, string type)
	{
        string pathToBg = folderName + "/" + worldID.ToString();
        Sprite bg = Resources.Load<Sprite>(pathToBg);

        if (bg == null)
        {
            Debug.LogError("Couldn't load " + type + ". Add it to the resources. BG : " + worldID + " path: Resources/" + pathToBg);
            Debug.Log("Loading bg City instead");
            bg = Resources.Load<Sprite>(folderName + "/" + "City");
        }

        return bg;
    }
}
