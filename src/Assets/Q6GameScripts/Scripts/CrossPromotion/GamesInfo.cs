/*
 * Holds one cross-promoted game's record and turns a JSON array of such records into a list. Each
 * array entry must carry GameName, GameID, Probability and Version; HaveIcon is optional and
 * defaults to false.
 */
using System.Collections.Generic;
using CrossPromoSimpleJSON;
using UnityEngine.Assertions;
using Debug = UnityEngine.Debug;

/// <summary>
/// Defines the structure of game information
/// </summary>
public class GamesInfo
{
    #region Constructor

    public GamesInfo(string gameName, string gameID, bool haveIcon, float probability, float version)
    {
        GameName = gameName;
        GameID = gameID;
        HaveIcon = haveIcon;
        Probability = probability;
        Version = version;
    }

    #endregion

    #region Properties

    public string GameName { get; set; }
    public string GameID { get; set; }
    public bool HaveIcon { get; set; }
    /// <summary>
    /// Read as a weight by CrossPromotionManager's random pick, which sums these in ascending order
    /// against a roll between 0 and 1.
    /// </summary>
    public float Probability { get; set; }
    public float Version { get; set; }

    #endregion

    #region Non Monobehaviour Methods

    /// <summary>
    /// The root must be a JSON array, since the parse result is cast to JSONArray. Entries missing
    /// any required key are skipped and logged with four true/false flags in the order GameName,
    /// GameID, Probability, Version, so True:True:False:True means only Probability was absent.
    /// </summary>
    public static List<GamesInfo> ParseJsonToGamesInfo(string toParse)
    {
        var gameInfoList = new List<GamesInfo>();
        var validJsonInfo = (JSONArray)JSONNode.Parse(toParse);

        for (int i = 0; i < validJsonInfo.Count; i++)
        {
            if (validJsonInfo.AsArray[i]["GameName"] != null && validJsonInfo.AsArray[i]["GameID"] != null && validJsonInfo.AsArray[i]["Probability"] != null &&
                validJsonInfo.AsArray[i]["Version"] != null)
            {
                gameInfoList.Add(new GamesInfo(validJsonInfo.AsArray[i]["GameName"].Value, validJsonInfo.AsArray[i]["GameID"].Value,
                                               validJsonInfo.AsArray[i]["HaveIcon"] != null ? validJsonInfo.AsArray[i]["HaveIcon"].AsBool : false, validJsonInfo.AsArray[i]["Probability"].AsFloat,
                                               validJsonInfo.AsArray[i]["Version"].AsFloat));
            }
            else
            {
                Debug.LogError(
                               "CrossPromo: JSON Error : " + (validJsonInfo.AsArray[i]["GameName"] != null) + ":" + (validJsonInfo.AsArray[i]["GameID"] != null) + ":" +
                               (validJsonInfo.AsArray[i]["Probability"] != null) + ":" + (validJsonInfo.AsArray[i]["Version"] != null));
            }
        }

        return gameInfoList;
    }


    #endregion
}
