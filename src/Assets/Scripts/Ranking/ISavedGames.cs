namespace JalvoVio
{
    // The cloud saved game (RankingCloudAdapter.p_saveGameInstance). It answers through messages to its GameObject:
    // CloudInterfaceInitialized(bool), SavedGameSuccessfullyLoaded(string), SavedGameLoadFailed(), SavingGameFinished(bool).
    public interface ISavedGames
    {
        bool p_IsAuthenticated { get; }

        void InternalInit();
        void StartLoadingSavedGames();
        void SaveGame(string gameState, ConflictResolver conflictResolver);
    }
}
