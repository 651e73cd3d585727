/*
 * Gives typed properties over a PlayerData key-value store, each backed by a fixed string key,
 * with a default returned when the key is missing. Integers, strings and purchase lists go
 * straight through GetValue and SetValue. Dates are stored as strings through IndependentFormat
 * and read back with ReadIndependentDate. The Coins and Exp setters also raise static events, so
 * every facade instance, including one filled by the conflict resolver, notifies the same
 * listeners. SetNewData swaps the underlying store, and reads and writes then go to the other
 * facade's data.
 */
using System;

/// <summary>
/// Holder that pairs an object with a serialized string and has no behaviour of its own.
/// </summary>
public class StringAndObjectPair {
    public object target;
    public string serialized;
    public StringAndObjectPair (object target, string serialized) {
        this.target = target;
        this.serialized = serialized;
    }
}

/// <summary>
/// PlayerDataFacade.  This is wrapper to make reading and writing playerpref easier.
/// </summary>
public class PlayerDataFacade  {
    /// <summary>
    /// Protected so PlayerDataFacadeMain's static helpers reach the same store.
    /// </summary>
    protected PlayerData playerData;

    const string COINS_KEY              = "COINS_KEY";
    const string HIGH_SCORE_KEY         = "HIGH_SCORE_KEY";
    const string TOTAL_SCORE_KEY           = "TOTAL_SCORE_KEY";
    const string EXP_KEY                = "EXP_KEY";
    const string CHARACTERS_BOUGHT_KEY       = "CHARACTERS_BOUGHT_KEY";
    const string GUMS_BOUGHT_KEY            = "GUMS_BOUGHT_KEY";
    const string IAPPS_BOUGHT_KEY           = "IAPPS_BOUGHT_KEY";
    const string LAST_TIME_FREE_GIFT_COLLECTED_KEY = "LAST_TIME_FREE_GIFT_COLLECTED_KEY";
    const string IS_VIP_KEY             = "IS_VIP_KEY";
    const string GAMES_PLAYED_KEY       = "GAMES_PLAYED_KEY";
    /// <summary>
    /// One empty list per facade, returned whenever the matching key is missing, so repeated reads
    /// of an absent key give the same object. It is built with the parameterless constructor and
    /// has no parent.
    /// </summary>
    private PlayerDataList<int> default_CharactersBought;
    private PlayerDataList<int> default_GumsBought;
    private PlayerDataList<int> default_IAppsBought;

    #region Quests stuff
    const string QuestID_KEY                     = "QuestID_KEY";
    const string QuestCurrentProgress_KEY        = "QuestCurrentProgress_KEY";
    const string QuestMaxProgress_KEY            = "QuestMaxProgress_KEY";
    const string QuestData_KEY                   = "QuestData_KEY";
    const string QuestRequiredCharacter_KEY      = "QuestRequiredCharacter_KEY";
    const string QuestRequiredGum_KEY            = "QuestRequiredGum_KEY";
    const string QuestsBeforeCooldownCount_KEY   = "QuestsBeforeCooldownCount_KEY";
    const string QuestsRegenerationTime_KEY      = "QuestsRegenerationTime_KEY";

    const string ExperimentsRunning_KEY = "ExperimentsRunning_KEY";
    #endregion

    public PlayerDataFacade(PlayerData playerData) {
        this.playerData = playerData;
        default_CharactersBought = new PlayerDataList<int>();
        default_GumsBought = new PlayerDataList<int>();
        default_IAppsBought = new PlayerDataList<int>();
    }

    /// <summary>
    /// Static and preset to an empty delegate, so setters can invoke them with no subscribers.
    /// Listeners receive the new total, not the difference.
    /// </summary>
    public static Action<int> OnCoinBalanceChanged = delegate { };
    public static Action<int> OnExpAmountChanged = delegate { };

    public ISaveable PlayerData {
        get {
            return playerData;
        }
    }

    /// <summary>
    /// The current store is flagged with SetAsOld before the reference is replaced, and the adopted
    /// store is flagged dirty. Both facades then share one PlayerData object.
    /// </summary>
    public void SetNewData(PlayerDataFacade newData) {
        playerData.SetAsOld();
        playerData = newData.playerData;
        playerData.SetAsDirty();
    }

    public int Coins {
        get {
            return playerData.GetValue<int>(COINS_KEY, 0);
        }
        set {
            playerData.SetValue<int>(COINS_KEY, value);
            // Fires after the value is stored, so a listener that reads Coins sees the new amount.
            OnCoinBalanceChanged(value);
        }
    }

    public int HighScore {
        get {
            return playerData.GetValue<int>(HIGH_SCORE_KEY, 0);
        }
        set {
            playerData.SetValue<int>(HIGH_SCORE_KEY, value);
        }
    }

    public int TotalScore {
        get {
            return playerData.GetValue<int>(TOTAL_SCORE_KEY, 0);
        }
        set {
            playerData.SetValue<int>(TOTAL_SCORE_KEY, value);
        }
    }

    public int Exp {
        get {
            return playerData.GetValue<int>(EXP_KEY, 0);
        }
        set {
            playerData.SetValue<int>(EXP_KEY, value);
            OnExpAmountChanged(value);
        }
    }

    public int GamesPlayed {
        get {
            return playerData.GetValue<int>(GAMES_PLAYED_KEY, 0);
        }
        set {
            playerData.SetValue<int>(GAMES_PLAYED_KEY, value);
        }
    }

    public PlayerDataList<int> CharactersBought {
        get {
            return playerData.GetValue<PlayerDataList<int>>(CHARACTERS_BOUGHT_KEY, default_CharactersBought);
        }
        set {
            playerData.SetValue<PlayerDataList<int>>(CHARACTERS_BOUGHT_KEY, value);
        }
    }

    public PlayerDataList<int> GumsBought {
        get {
            return playerData.GetValue<PlayerDataList<int>>(GUMS_BOUGHT_KEY, default_GumsBought);
        }
        set {
            playerData.SetValue<PlayerDataList<int>>(GUMS_BOUGHT_KEY, value);
        }
    }

    public PlayerDataList<int> IAppsBought {
        get {
            return playerData.GetValue<PlayerDataList<int>>(IAPPS_BOUGHT_KEY, default_IAppsBought);
        }
        set {
            playerData.SetValue<PlayerDataList<int>>(IAPPS_BOUGHT_KEY, value);
        }
    }

    public DateTime LastTimeFreeGiftCollected {
        get {
            // A missing key reads as the current time, so callers that must tell "never collected"
            // apart use HasLastTimeFreeGiftCollected.
            return playerData.GetValue<string>(LAST_TIME_FREE_GIFT_COLLECTED_KEY, DateTime.Now.IndependentFormat()).ReadIndependentDate();
        }
        set {
            playerData.SetValue<string>(LAST_TIME_FREE_GIFT_COLLECTED_KEY, value.IndependentFormat());
        }
    }
    public bool HasLastTimeFreeGiftCollected {
        get {
            return playerData.Contains(LAST_TIME_FREE_GIFT_COLLECTED_KEY) ;
        }
    }
    #region Quests stuff

    public int QuestID {
        get {
            return playerData.GetValue<int>(QuestID_KEY, -1);
        }
        set {
            playerData.SetValue<int>(QuestID_KEY, value);
        }
    }

    public bool IsQuestActive {
        get {
            return QuestID != -1; //-1 is default id if there is no active quest
        }
    }

    public int QuestCurrentProgress {
        get {
            return playerData.GetValue<int>(QuestCurrentProgress_KEY, 0);
        }
        set {
            playerData.SetValue<int>(QuestCurrentProgress_KEY, value);
        }
    }

    public int QuestMaxProgress {
        get {
            return playerData.GetValue<int>(QuestMaxProgress_KEY, 0);
        }
        set {
            playerData.SetValue<int>(QuestMaxProgress_KEY, value);
        }
    }

    public string QuestData {
        get {
            return playerData.GetValue<string>(QuestData_KEY, string.Empty);
        }
        set {
            playerData.SetValue<string>(QuestData_KEY, value);
        }
    }
        
    public int QuestRequiredCharacter {
        get {
            // Reads -1 when the key is absent, like QuestID and QuestRequiredGum, while the
            // progress counters default to 0.
            return playerData.GetValue<int>(QuestRequiredCharacter_KEY, -1);
        }
        set {
            playerData.SetValue<int>(QuestRequiredCharacter_KEY, value);
        }
    }

    public int QuestRequiredGum {
        get {
            return playerData.GetValue<int>(QuestRequiredGum_KEY, -1);
        }
        set {
            playerData.SetValue<int>(QuestRequiredGum_KEY, value);
        }
    }

    public int QuestsBeforeCooldownCount {
        get {
            return playerData.GetValue<int>(QuestsBeforeCooldownCount_KEY, 0);
        }
        set {
            playerData.SetValue<int>(QuestsBeforeCooldownCount_KEY, value);
        }
    }
    
    /// <summary>
    /// Tells a stored zero apart from the 0 that QuestsBeforeCooldownCount returns for a missing
    /// key.
    /// </summary>
    public bool HasValueQuestsBeforeCooldownCount {
        get {
            return playerData.Contains(QuestsBeforeCooldownCount_KEY);
        }
    }

    public DateTime QuestsRegenerationTime {
        get {
            // As with the gift date, an absent key reads as the current time.
            return playerData.GetValue<string>(QuestsRegenerationTime_KEY, DateTime.Now.IndependentFormat()).ReadIndependentDate();
        }
        set {
            playerData.SetValue<string>(QuestsRegenerationTime_KEY, value.IndependentFormat());
        }
    }

    /// <summary>
    /// Plain string; the conflict resolver takes it from the newer side.
    /// </summary>
    public string ExperimentsRunning {
        get {
            return playerData.GetValue<string>(ExperimentsRunning_KEY, string.Empty);
        }
        set {
            playerData.SetValue<string>(ExperimentsRunning_KEY, value);
        }
    }

    #endregion
}
