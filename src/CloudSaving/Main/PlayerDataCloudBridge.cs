using System;
using JalvoVio;
using UnityEngine;

public class PlayerDataCloudBridge : SaveLoadManager<PlayerDataCloudBridge>
{
    public byte[] AESKey;

    /// <summary>
    /// Starts as an empty delegate so invoking it with no subscribers does not throw.
    /// </summary>
    public static Action OnCloudLoaded = delegate { };

    PlayerDataSaver saver;

    protected override void Awakened()
    {
        base.Awakened();
        // Needs a PlayerDataSaver on the same GameObject. Without one, saver stays null and the
        // later TrySave calls throw.
        saver = gameObject.GetComponent<PlayerDataSaver>();
    }

    /// <summary>
    /// Replaces the cloud data with an empty container, saves it locally and raises OnCloudLoaded
    /// as a normal load does.
    /// </summary>
    public void ClearCloudData()
    {
        var playerData = new PlayerData(new PlayerDataContainer());
        PlayerDataFacade playerDataFacade = new PlayerDataFacade(playerData);
        StoredData.CloudData.SetNewData(playerDataFacade);

        Debug.Log("Cloud loaded");
        saver.TrySave();
        OnCloudLoaded();
    }

    public void Save(string data)
    {
        SaveGameState(data);
    }

    protected override string ResolveCloudConflict(string newerSnapshot, string olderSnapshot)
    {
        var olderData = new PlayerDataReader(olderSnapshot).ReadData();
        var newerData = new PlayerDataReader(newerSnapshot).ReadData();

        // The newer snapshot is parsed again so the resolver writes into its own copy and
        // newerData stays untouched.
        var resultData = new PlayerDataFacade(
            new PlayerData(
                new PlayerDataReader(newerSnapshot).ReadData()));

        string resultString = string.Empty;
        try
        {
            resultString = ResolveConflicts(
                new PlayerDataFacade(new PlayerData(olderData)),
                new PlayerDataFacade(new PlayerData(newerData)),
                resultData)
                .PlayerData.Data.ToString();
        }
        catch (Exception e)
        {
            Debug.LogWarning("Cloud: IN Conflict : Cannot serialize data returned by resolver" + e.Message);
        }

        // Stays empty when resolving or serialising failed.
        return resultString;
    }

    private PlayerDataFacade ResolveConflicts(PlayerDataFacade older, PlayerDataFacade newer, PlayerDataFacade result)
    {
        // The main facade is locked while resolving. The finally block unlocks it even if the
        // resolver throws.
        PlayerDataFacadeMain.Lock();
        try
        {
            result = PlayerDataConflictResolver.Resolve(older, newer, result);
            // Runs after Resolve so that keys unknown to the resolver from both snapshots still
            // reach the result.
            result.PlayerData.Data.MergeUnknownData(older.PlayerData.Data, newer.PlayerData.Data);
        }
        finally
        {
            PlayerDataFacadeMain.Unlock();
        }

        return result;
    }

    private DateTime GetOlderDate(string first, string second)
    {
        var firstDate = CommonMethods.ReadIndependentDate(first);
        var secondDate = CommonMethods.ReadIndependentDate(second);
        // When the dates are equal, the second one is returned.
        return (firstDate < secondDate) ? firstDate : secondDate;
    }

    private DateTime GetNewerDate(string first, string second)
    {
        var firstDate = CommonMethods.ReadIndependentDate(first);
        var secondDate = CommonMethods.ReadIndependentDate(second);
        return (firstDate > secondDate) ? firstDate : secondDate;
    }

    public void EditorCloudLoad_DEBUG(string cloudData)//be aware of max str size!
    {
        GameStateLoadedFromCloud(cloudData);
    }

    protected override void GameStateLoadedFromCloud(string dataFromCloud)
    {
        try
        {
            var newServerData = new PlayerDataFacade(new PlayerData(new PlayerDataReader(dataFromCloud).ReadData()));
            var resultData = new PlayerDataFacade(new PlayerData(new PlayerDataReader(dataFromCloud).ReadData()));
            // The locally stored cloud copy is the older side and the server data is the newer
            // one.
            resultData = ResolveConflicts(StoredData.CloudData, newServerData, resultData);
            StoredData.CloudData.SetNewData(resultData);

            Debug.Log("Cloud loaded");
            saver.TrySave();
            OnCloudLoaded();
        }
        catch (Exception e)
        {
            // On failure the stored data stays as it was, nothing is saved and OnCloudLoaded is
            // not raised.
            Debug.LogWarning("Cloud: Cannot deserialize data on loading data " + e.Message);
        }
    }
}
