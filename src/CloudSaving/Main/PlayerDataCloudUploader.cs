/*
 * Periodically copies the PlayerPrefs string stored under key to the cloud. Init stores the saver
 * and bridge and starts a loop. After a start delay, and then at a fixed interval, the loop
 * uploads only when the saver's last save is newer than the last upload. ForceSaveAfterPause
 * instead waits for authentication and uploads once, and TrySaveToCloud relies on the key, saver
 * and bridge that Init stores.
 */
using System;
using System.Collections;
using JalvoVio;
using UnityEngine;

public class PlayerDataCloudUploader : Singleton<PlayerDataCloudUploader>
{
    public int CloudUploadingFlag { set; get; }

    [SerializeField]
    private float delayAfterAppStart = 30;
    [SerializeField]
    private float delayBetweenUploads = 30;

    private PlayerDataCloudBridge cloudBridge;
    private PlayerDataSaver saver;

    private string key;
    private DateTime lastUploadTime;

    public void Init(string key, PlayerDataSaver saver, PlayerDataCloudBridge cloudBridge)
    {
        CloudUploadingFlag = 0;
        lastUploadTime = DateTime.UtcNow;

        this.key = key;
        this.saver = saver;
        this.cloudBridge = cloudBridge;

        StartCoroutine(UploadCoroutine());
    }

    private void OnEnable()
    {
        RankingCloudAdapter.OnSavingGameFinished += ResetCloudUploadingFlag;
    }

    private void OnDisable()
    {
        RankingCloudAdapter.OnSavingGameFinished -= ResetCloudUploadingFlag;
    }

    /// <summary>
    /// Clears the flag on every finished cloud save, whether or not it succeeded.
    /// </summary>
    private void ResetCloudUploadingFlag(bool success)
    {
        CloudUploadingFlag = 0;
    }

    public void TrySaveToCloud()
    {
        if (IsAuthenticated() && PlayerPrefs.HasKey(key))
        {
            saver.TrySave();
            cloudBridge.Save(GetDataToCloud());
            lastUploadTime = DateTime.UtcNow;
            Debug.Log("cloud data uploaded to cloud");
        }
    }

    public void ForceSaveAfterPause()
    {
        // Stopping by name first keeps at most one wait running. Unity can stop a coroutine by
        // name only if it was started by name.
        StopCoroutine("WaitForGoogleReconnectAndSave");
        StartCoroutine("WaitForGoogleReconnectAndSave");
    }

    private string GetDataToCloud()
    {
        return PlayerPrefs.GetString(key);
    }

    /// <summary>
    /// Example: Init runs at time T and a local save happens at T+10s. After 30s the difference is
    /// 10s, so the data uploads and lastUploadTime becomes T+30s; later ticks skip until another
    /// save happens.
    /// </summary>
    private IEnumerator UploadCoroutine()
    {
        yield return CommonMethods.WaitForUnscaledSeconds(delayAfterAppStart);
        if ((saver.LastSaveTime - lastUploadTime).TotalSeconds > 0)
        {
            TrySaveToCloud();
        }

        while (true)
        {
            yield return CommonMethods.WaitForUnscaledSeconds(delayBetweenUploads);
            if ((saver.LastSaveTime - lastUploadTime).TotalSeconds > 0)
            {
                TrySaveToCloud();
            }
        }
    }

    /// <summary>
    /// The first wait uses scaled time. The polling loop then counts unscaled seconds and gives up
    /// silently after about 4 of them without authentication.
    /// </summary>
    private IEnumerator WaitForGoogleReconnectAndSave()
    {
        yield return new WaitForSeconds(0.5f);
        float t = 0;

        yield return 0;

        while (!IsAuthenticated())
        {
            if (t > 4)
                yield break;

            t += Time.unscaledDeltaTime;
            yield return 0;
        }

        TrySaveToCloud();
    }

    bool IsAuthenticated()
    {
        return RankingCloudAdapter.Instance.p_saveGameInstance.p_IsAuthenticated;
    }
}
