/*
 * Saved-games implementation that only logs. It always reports not authenticated, so the inherited
 * queue's IsApiConnected is false, and loading and saving queue nothing.
 */
namespace JalvoVio.Internal.RC
{
    public class DummySave : CloudCommandQueue, ISavedGames
    {
        /// <summary>
        /// A constant false, so no queued command could ever be started.
        /// </summary>
        public bool p_IsAuthenticated { get { return false; } }
        public string p_loadedGamestate { get; set; }

        public void InternalInit()
        {
        }

        public void StartLoadingSavedGames()
        {
            UnityEngine.Debug.Log("CLOUD: StartLoading");
        }

        public void SaveGame(string saveName, ConflictResolver res)
        {
            UnityEngine.Debug.Log("Cloud Save Game");
        }

        protected override bool IsApiConnected()
        {
            return p_IsAuthenticated;
        }

        protected override void QSaveGame(string saveData)
        {
        }

        protected override void QStartLoadingSavedGames()
        {
        }
    }
}
