/*
 * Publishes the given facade as the static CloudData and makes sure starter content is owned. If
 * either purchase list is empty, character 0 and gum 0 both go through StoredDataHelper. With the
 * demo build flag, each Init adds 10000 Exp and 30000 Coins again and marks the first three
 * characters and first four gums of every available world. Each world's relation lists therefore
 * need at least that many IDs.
 */
using UnityEngine;

/// <summary>
/// Stored data - cloud data that can be accessed from every.
/// </summary>
public class StoredData {


    public static PlayerDataFacade CloudData { get; private set; }

    public void Init(PlayerDataFacade playerDataFacade) {
        CloudData = playerDataFacade;
        UnlockDefaultContent();
    }

    
    #region Unlocking content
    private void UnlockDefaultContent() {
        if (CloudData.GumsBought.Count < 1 || CloudData.CharactersBought.Count < 1) {
            StoredDataHelper.SetCharacterBought(0);
            StoredDataHelper.SetGumBought(0);
        }

        if (DBs.BuildSettingsDB.DemoExtraContent) {
            CloudData.Exp += 10000;
            CloudData.Coins += 30000;
            for (int i = 0; i < DBs.AvailableContentDB.AvailableWorlds.Count; i++) {
                for (int j = 0; j < 3; j++) {
                    StoredDataHelper.SetCharacterBought(DBs.WorldCharactersRelationsDB.WorldCharactersRelations[DBs.AvailableContentDB.AvailableWorlds[i]].CharacterIDs[j]);
                }
                for (int j = 0; j < 4; j++) {
                    StoredDataHelper.SetGumBought(DBs.WorldGumsRelationsDB.WorldGumsRelations[DBs.AvailableContentDB.AvailableWorlds[i]].GumIDs[j]);
                }
            }
        }
    }
    #endregion
}
