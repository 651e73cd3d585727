/*
 * Lazily loads each database ScriptableObject from Resources the first time its property is read,
 * then keeps it in a static field. Every property goes through the same Load helper, which builds
 * the asset path from the type's name. If the asset is missing the field stays null, so the next
 * read tries Resources.Load again.
 */
using UnityEngine;

public static class DBs
{
    /// <summary>
    /// The trailing slash matters: the type name is appended directly, as in DBs/GumStatsDB.
    /// </summary>
    private const string RESOURCES_FOLDER = "DBs/";

    private static AvailableContentDB availableContentDB;
    private static BuildSettingsDB buildSettingsDB;
    private static CharacterStatsDB characterStatsDB;
    private static CharacterVisualsDB characterVisualsDB;
    private static CharactersCustomSoundsDB characterSoundsDB;
    private static DifficultySettingsDB difficultySettingsDB;
    private static ExperienceSettingsDB experienceSettingsDB;
    private static GameplayAmbientMusicDB gameplayAmbientMusicDB;
    private static GumStatsDB gumStatsDB;
    private static GumVisualsDB gumVisualsDB;
    private static InAppDB inAppDB;
    private static OtherShopSettingsDB otherShopSettingsDB;
    private static SoundsDB soundsDB;
    private static WorldCharactersRelationsDB worldCharactersRelationsDB;
    private static WorldGumsRelationsDB worldGumsRelationsDB;
    private static WorldStatsDB worldStatsDB;
    private static WorldVisualsDB worldVisualsDB;

    public static AvailableContentDB AvailableContentDB { get { return Load(ref availableContentDB); } }
    public static BuildSettingsDB BuildSettingsDB { get { return Load(ref buildSettingsDB); } }
    public static CharacterStatsDB CharacterStatsDB { get { return Load(ref characterStatsDB); } }
    public static CharacterVisualsDB CharacterVisualsDB { get { return Load(ref characterVisualsDB); } }
    public static CharactersCustomSoundsDB CharacterSoundsDB { get { return Load(ref characterSoundsDB); } }
    public static DifficultySettingsDB DifficultySettingsDB { get { return Load(ref difficultySettingsDB); } }
    public static ExperienceSettingsDB ExperienceSettingsDB { get { return Load(ref experienceSettingsDB); } }
    public static GameplayAmbientMusicDB GameplayAmbientMusicDB { get { return Load(ref gameplayAmbientMusicDB); } }
    public static GumStatsDB GumStatsDB { get { return Load(ref gumStatsDB); } }
    public static GumVisualsDB GumVisualsDB { get { return Load(ref gumVisualsDB); } }
    public static InAppDB InAppDB { get { return Load(ref inAppDB); } }
    public static OtherShopSettingsDB OtherShopSettingsDB { get { return Load(ref otherShopSettingsDB); } }
    public static SoundsDB SoundsDB { get { return Load(ref soundsDB); } }
    public static WorldCharactersRelationsDB WorldCharactersRelationsDB { get { return Load(ref worldCharactersRelationsDB); } }
    public static WorldGumsRelationsDB WorldGumsRelationsDB { get { return Load(ref worldGumsRelationsDB); } }
    public static WorldStatsDB WorldStatsDB { get { return Load(ref worldStatsDB); } }
    public static WorldVisualsDB WorldVisualsDB { get { return Load(ref worldVisualsDB); } }

    /// <summary>
    /// Takes the cache field by ref so one method can fill any of them. Because the path comes from
    /// typeof(T).Name, renaming a database class changes which asset it loads. Unity's == null also
    /// counts a destroyed object, which triggers a reload.
    /// </summary>
    private static T Load<T>(ref T database) where T : ScriptableObject
    {
        if (database == null)
        {
            database = Resources.Load<T>(RESOURCES_FOLDER + typeof(T).Name);
        }

        return database;
    }
}
