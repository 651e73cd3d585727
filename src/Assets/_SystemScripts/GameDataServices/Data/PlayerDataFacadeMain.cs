/// <summary>
/// PlayerDataFacadeMain. Singleton use for saving cloud data
/// </summary>
public class PlayerDataFacadeMain : PlayerDataFacade {
    private static PlayerDataFacadeMain instance;

    /// <summary>
    /// Each construction overwrites the static instance, so the static methods act on the most
    /// recently built facade and throw if none was built.
    /// </summary>
    public PlayerDataFacadeMain (PlayerData playerData) : base(playerData) {
        instance = this;
    }
    #region Public static methods
    /// <summary>
    /// Root PlayerDataSerializable objects call this to write themselves back under their key.
    /// </summary>
    public static void SetDirty<T>(string key, T data) {
        instance.playerData.SetValue<T>(key, data);
    }
    public static void Lock () {
        instance.playerData.Lock();
    }

    public static void Unlock () {
        instance.playerData.Unlock();
    }
    #endregion
}
