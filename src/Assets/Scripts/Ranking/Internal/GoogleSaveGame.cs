/*
 * Stores the game state as one named snapshot through GooglePlaySavedGamesManager, and answers
 * callers with messages to its GameObject. The public calls only enqueue commands. The queue base
 * class later runs QStartLoadingSavedGames or QSaveGame, and IsApiConnected passes it the
 * authentication flag that InternalInit sets.
 */
namespace JalvoVio.Internal.RC
{
    public class GoogleSaveGame : CloudCommandQueue, ISavedGames
    {
        private const string SNAPSHOT_NAME = "GameState";

        private bool m_isAuthenticated;
        private ConflictResolver m_conflictResolver;

        public bool p_IsAuthenticated { get { return m_isAuthenticated; } }

        public void InternalInit()
        {
            m_isAuthenticated = true;
            SendMessage("CloudInterfaceInitialized", true);
        }

        public void StartLoadingSavedGames()
        {
            this.QueueMethod(CommandType.StartLoadingSavedGames);
        }

        public void SaveGame(string gameState, ConflictResolver conflictResolver)
        {
            // This is one shared field, so a later SaveGame replaces the resolver that an earlier
            // queued save will use when it runs.
            m_conflictResolver = conflictResolver;
            this.QueueMethod(CommandType.SaveGame, gameState);
        }

        protected override bool IsApiConnected()
        {
            return p_IsAuthenticated;
        }

        protected override void QStartLoadingSavedGames()
        {
            string snapshot = GooglePlaySavedGamesManager.Instance.LoadSnapshot(SNAPSHOT_NAME);
            if (snapshot == null)
            {
                SendMessage("SavedGameLoadFailed");
            }
            else
            {
                SendMessage("SavedGameSuccessfullyLoaded", snapshot);
            }
        }

        protected override void QSaveGame(string saveData)
        {
            string storedSnapshot = GooglePlaySavedGamesManager.Instance.LoadSnapshot(SNAPSHOT_NAME);
            // The resolver runs only when a stored snapshot exists and differs from the new data.
            // Its result, not the new data, is what gets written.
            if (storedSnapshot != null && storedSnapshot != saveData)
            {
                saveData = m_conflictResolver(saveData, storedSnapshot);
            }
            GooglePlaySavedGamesManager.Instance.SaveSnapshot(SNAPSHOT_NAME, saveData);
            SendMessage("SavingGameFinished", true);
        }
    }
}
