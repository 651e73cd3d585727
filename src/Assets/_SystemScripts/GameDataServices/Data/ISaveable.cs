// Player data that PlayerDataSaver writes when it has changed.
public interface ISaveable
{
    bool NeedSave { get; }
    PlayerDataContainer Data { get; }
    void OnSaved();
}
