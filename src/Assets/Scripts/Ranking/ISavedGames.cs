namespace JalvoVio
{
    /// <summary>
    /// Answers through messages to its GameObject: CloudInterfaceInitialized, SavedGameSuccessfullyLoaded, SavedGameLoadFailed, SavingGameFinished.
    /// </summary>
    public interface ISavedGames
    {
        bool p_IsAuthenticated { get; }

        void InternalInit();
        void StartLoadingSavedGames();
        void SaveGame(string gameState, ConflictResolver conflictResolver);
    }
}
