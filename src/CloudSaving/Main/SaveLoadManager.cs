/*
 * Base for a singleton that loads the game state from the cloud once the cloud interface reports
 * success, and saves through it using the subclass's conflict resolver. It subscribes to the
 * static RankingCloudAdapter events in Awakened and unsubscribes in OnDestroy, so loaded data
 * reaches GameStateLoadedFromCloud only while the object lives.
 */
using UnityEngine;

namespace JalvoVio
{
    public abstract class SaveLoadManager<T> : Singleton<T> where T : MonoBehaviour
    {
        protected override void Awakened()
        {
            RankingCloudAdapter.OnCloudInterfaceInitialized += CloudInterfaceInitialized;
            RankingCloudAdapter.OnSavedGameSuccessfullyLoaded += GameStateLoadedFromCloud;
        }

        private void OnDestroy()
        {
            RankingCloudAdapter.OnCloudInterfaceInitialized -= CloudInterfaceInitialized;
            RankingCloudAdapter.OnSavedGameSuccessfullyLoaded -= GameStateLoadedFromCloud;
        }

        private void CloudInterfaceInitialized(bool withSuccess)
        {
            // A failed initialisation starts no load, and nothing here retries it.
            if (withSuccess)
            {
                RankingCloudAdapter.Instance.p_saveGameInstance.StartLoadingSavedGames();
            }
        }

        protected void SaveGameState(string gameState)
        {
            RankingCloudAdapter.Instance.p_saveGameInstance.SaveGame(gameState, ResolveCloudConflict);
        }

        protected abstract string ResolveCloudConflict(string newerSnapshot, string olderSnapshot);

        protected abstract void GameStateLoadedFromCloud(string dataFromCloud);
    }
}
