/// <summary>
/// Data holder that reports whether it needs saving, exposes its PlayerDataContainer and is told
/// once it has been saved.
/// </summary>
public interface ISaveable
{
    bool NeedSave { get; }
    PlayerDataContainer Data { get; }
    void OnSaved();
}
