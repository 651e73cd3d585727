/*
 * On Awake, loads the saved player data string from PlayerPrefs and wraps it in PlayerData and a
 * PlayerDataFacadeMain. It then wires the saver, the cloud uploader and StoredData to that facade.
 * PlayerDataSaver, PlayerDataCloudUploader and PlayerDataCloudBridge must sit on the same
 * GameObject. StoredData.Init runs last because it reads the facade and may write to it.
 */
using UnityEngine;

public class PlayerDataSystemBuilder : MonoBehaviour {
    private const string KEY = "CLOUD_DATA";
    private PlayerData playerData;
    private PlayerDataSaver playerDataSaver;
    private PlayerDataCloudUploader playerDataCloudUploader;
    private StoredData storedData;
    private PlayerDataCloudBridge cloudBridge;

    void Awake () {
        playerDataSaver = gameObject.GetComponent<PlayerDataSaver>();
        playerDataCloudUploader = gameObject.GetComponent<PlayerDataCloudUploader>();
        cloudBridge = gameObject.GetComponent<PlayerDataCloudBridge>();

        PlayerDataReader reader = new PlayerDataReader(PlayerPrefs.GetString(KEY));
        playerData = new PlayerData(reader.ReadData());
        PlayerDataFacade playerDataFacade = new PlayerDataFacadeMain(playerData);

        playerDataSaver.Init(playerDataFacade, KEY);
        playerDataCloudUploader.Init(KEY, playerDataSaver, cloudBridge);

        //StoredData creation
        storedData = new StoredData();
        storedData.Init(playerDataFacade);
    }
}
