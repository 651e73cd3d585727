using System;
using UnityEngine;

/// <summary>
/// Saves the player data to playerprefs whenever it needs saving.
/// </summary>
public class PlayerDataSaver : Singleton<PlayerDataSaver> {
    private PlayerDataFacade target;
    private string key;

    public DateTime LastSaveTime {
        get; private set;
    }

    public void Init(PlayerDataFacade target, string key) {
        LastSaveTime = DateTime.UtcNow;
        this.target = target;
        this.key = key;
    }

    /// <summary>
    /// Polled every frame; a write happens only when NeedSave is set.
    /// </summary>
    private void Update () {
        TrySave();
    }

    /// <summary>
    /// Try save data on disk.
    /// </summary>

    public void TrySave () {
        // OnSaved runs after the write, so if SaveOnDisk throws, NeedSave stays set and the save
        // is retried next frame.
        if(target.PlayerData.NeedSave) {
            SaveOnDisk();
            target.PlayerData.OnSaved();
        }
    }

    private void SaveOnDisk () {
        // PlayerPrefs.SetString alone leaves flushing to Unity, on quit or on PlayerPrefs.Save.
        PlayerPrefs.SetString(key, target.PlayerData.Data.ToString());

        LastSaveTime = DateTime.UtcNow;
        Debug.Log("Cloud data saved on disk");
        Debug.Log(target.PlayerData.Data.ToString());
    }
}
