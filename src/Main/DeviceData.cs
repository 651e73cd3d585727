/*
 * Keeps device-local settings and counters as static properties over Unity PlayerPrefs, each under
 * its own string key with a default for a missing key. Most DateTime values are stored as
 * invariant-culture strings and parsed back with the same culture, while the two notification
 * times use a separate format pair. Gum, character and world selection first check random and
 * quest modes, then the stored choice, then the first entry of the first available world. Their
 * setters raise the static selection events.
 */
using System;
using System.Globalization;
using UnityEngine;


public class DeviceData 
{
    public static int SessionTime
    {
        get { return PlayerPrefs.GetInt(SESSION_TIME, 0); }
        set { PlayerPrefs.SetInt(SESSION_TIME, value); }
    }
    /// <summary>
    /// The getter falls back to the current time without storing it, so until the setter runs each
    /// read returns a new now. The setter writes only when the key is absent, so the first install
    /// time ever set is kept.
    /// </summary>
    public static DateTime InstallTime
    {
        get 
        {
            // Invariant culture writes and reads the same month/day/year pattern with seconds on
            // any device locale, so the value round-trips, but fractional seconds and DateTimeKind
            // are not kept.
            string installTime = PlayerPrefs.GetString(INSTALL_TIME, DateTime.Now.ToString(CultureInfo.InvariantCulture));
            return DateTime.Parse(installTime, CultureInfo.InvariantCulture);
        }
        set
        {
            if (!PlayerPrefs.HasKey(INSTALL_TIME))
            {
                PlayerPrefs.SetString(INSTALL_TIME, value.ToString(CultureInfo.InvariantCulture));
            }
        }
    }
    /// <summary>
    /// Unlike InstallTime, every set overwrites, and a missing value reads as the current time.
    /// </summary>
    public static DateTime AppStartedTime
    {
        get
        {
            string appStartedTime = PlayerPrefs.GetString(APP_STARTED_TIME, System.DateTime.Now.ToString(CultureInfo.InvariantCulture));
            return DateTime.Parse(appStartedTime, CultureInfo.InvariantCulture);
        }
        set
        {
            PlayerPrefs.SetString(APP_STARTED_TIME, value.ToString(CultureInfo.InvariantCulture));
        }
    }
    public static DateTime LastTimeAdShowed
    {
        get
        {
            // A missing value reads as 1 January 1990, so time measured since the last ad starts
            // out very long.
            string lastTimeAdShowed = PlayerPrefs.GetString(LAST_TIME_AD_SHOWED, new System.DateTime(1990, 1, 1).ToString(CultureInfo.InvariantCulture));
            return DateTime.Parse(lastTimeAdShowed, CultureInfo.InvariantCulture);
        }
        set
        {
            PlayerPrefs.SetString(LAST_TIME_AD_SHOWED, value.ToString(CultureInfo.InvariantCulture));
        }
    }
    public static int MaxRetentionDay
    {
        get { return PlayerPrefs.GetInt(MAX_RETENTION_DAY, 0); }
        set { PlayerPrefs.SetInt(MAX_RETENTION_DAY, value); }
    }
    public static int TotalAppRunTimes
    {
        get { return PlayerPrefs.GetInt(APP_RUN_TIMES, 0); }
        set { PlayerPrefs.SetInt(APP_RUN_TIMES, value); }
    }
    public static TimeSpan TotalTimeInApp
    {
        get 
        {
            // With a null default, the check below treats a missing key and an empty string alike,
            // and both give a zero span.
            string timeInApp = PlayerPrefs.GetString(TIME_IN_APP, null);
            if(timeInApp != null && timeInApp.Length > 0)
            {
                return TimeSpan.Parse(timeInApp);
            }
            return TimeSpan.FromHours(0);
        }
        set 
        { 
            PlayerPrefs.SetString(TIME_IN_APP, value.ToString()); 
        }
    }
    public static int SelectedGum
    {
        get
        {
            // A pending quest setup with a quest gum set overrides the stored choice, and -1 means
            // no quest gum.
            if (IsQuestSetupButtonPressed && QuestGum != -1)
                return QuestGum;

            // The fallback is the first gum of the first available world. It is looked up on every
            // read, even when a stored value exists, so AvailableWorlds must not be empty and that
            // world's relation needs at least one gum.
            int defaultID = DBs.WorldGumsRelationsDB.GetRelationByWorldID(DBs.AvailableContentDB.AvailableWorlds[0]).GumIDs[0];
            return PlayerPrefs.GetInt(SELECTED_GUM_KEY, defaultID);
        }
        set
        {
            // Picking a gum other than the quest gum ends quest setup mode, and clearing that flag
            // raises OnCharacterSelected before the gum is stored. Example: with quest gum 5,
            // setting 7 turns the flag off, stores 7 and raises OnGumSelected(7), while setting 5
            // keeps quest mode.
            if (IsQuestSetupButtonPressed && value != QuestGum && QuestGum != -1)
            {
                IsQuestSetupButtonPressed = false;
            }

            PlayerPrefs.SetInt(SELECTED_GUM_KEY, value);
            OnGumSelected(value);
        }
    }
    public static int SelectedCharacter
    {
        get
        {
            // Random mode wins over quest mode, which wins over the stored choice.
            if(IsRandomCharacter)
            {
                return RandomSelectedCharacter;
            }

            if (IsQuestSetupButtonPressed && QuestCharacter != -1)
                return QuestCharacter;

            int defaultID = DBs.WorldCharactersRelationsDB.GetRelationByWorldID(DBs.AvailableContentDB.AvailableWorlds[0]).CharacterIDs[0];
            return PlayerPrefs.GetInt(SELECTED_CHARACTER_KEY, defaultID);
        }
        set
        {
            // Choosing a character other than the quest one ends quest setup mode. That fires
            // OnCharacterSelected first with what the getter now resolves to, which is the
            // previously stored character unless random mode is on, and the event below then fires
            // again with value.
            if (IsQuestSetupButtonPressed && value != QuestCharacter && QuestCharacter != -1)
            {
                IsQuestSetupButtonPressed = false;
            }

            PlayerPrefs.SetInt(SELECTED_CHARACTER_KEY, value);
            // With random mode on, the getter still returns RandomSelectedCharacter after this
            // set, though the event carries value.
            OnCharacterSelected(value);
        }
    }
    /// <summary>
    /// Returns -1 when no quest character is stored, and the selection getters treat -1 as no quest
    /// override.
    /// </summary>
    public static int QuestCharacter
    {
        set
        {
            PlayerPrefs.SetInt(QuestCharacter_KEY, value);
        }
        get
        {
            return PlayerPrefs.GetInt(QuestCharacter_KEY, -1);
        }
    }
    public static int QuestGum
    {
        set
        {
            PlayerPrefs.SetInt(QuestGum_KEY, value);
        }
        get
        {
            return PlayerPrefs.GetInt(QuestGum_KEY, -1);
        }
    }
    public static bool IsQuestSetupButtonPressed
    {
        set
        {
            // The flag is written before OnCharacterSelected reads SelectedCharacter, so listeners
            // get the character without the quest override. Setting true raises no event, and no
            // gum event is raised either way.
            PlayerPrefs.SetInt(IsQuestSetupButtonPressed_KEY, Convert.ToInt32(value));

            if (value == false)
            {
                OnCharacterSelected(SelectedCharacter);
            }
        }
        get
        {
            return Convert.ToBoolean(PlayerPrefs.GetInt(IsQuestSetupButtonPressed_KEY, 0));
        }
    }
    public static int RandomSelectedCharacter
    {
        get
        {
            int defaultID = DBs.WorldCharactersRelationsDB.GetRelationByWorldID(DBs.AvailableContentDB.AvailableWorlds[0]).CharacterIDs[0];
            return PlayerPrefs.GetInt(RandomSelectedCharacter_KEY, defaultID);
        }
        set
        {
            // Any new random pick ends quest setup mode when a quest character exists, even if it
            // equals that character. OnCharacterSelected fires whether or not random mode is on.
            if (IsQuestSetupButtonPressed && QuestCharacter != -1)
            {
                IsQuestSetupButtonPressed = false;
            }

            PlayerPrefs.SetInt(RandomSelectedCharacter_KEY, value);
            OnCharacterSelected(value);
        }
    }
    public static int SelectedWorld
    {
        get 
        {
            // Worlds have no quest override. Random mode returns RandomSelectedWorld; otherwise
            // the getter returns the stored world or the first available one.
            if(IsRandomWorld)
            {
               return RandomSelectedWorld;
            }

            int defaultID = DBs.AvailableContentDB.AvailableWorlds[0];
            return PlayerPrefs.GetInt(SELECTED_WORLD_KEY, defaultID);
        }
        set 
        {  
            PlayerPrefs.SetInt(SELECTED_WORLD_KEY, value);
            OnWorldSelected(value);
        }
    }
    public static int RandomSelectedWorld
    {
        get
        {
            int defaultID = DBs.AvailableContentDB.AvailableWorlds[0];
            return PlayerPrefs.GetInt(RandomSelectedWorld_KEY, defaultID);
        }
        // Raises OnWorldSelected even when random mode is off.
        set
        {
            PlayerPrefs.SetInt(RandomSelectedWorld_KEY, value);
            OnWorldSelected(value);
        }
    }
    /// <summary>
    /// Like every bool here, it is stored as 1 or 0 through Convert.ToInt32 and read with
    /// Convert.ToBoolean, where any nonzero int counts as true. A missing key reads as 1, so music
    /// starts on, and the setter raises the same SoundPlayer.OnSFXChanged event as SFX.
    /// </summary>
    public static bool Music
    {
        get { return Convert.ToBoolean(PlayerPrefs.GetInt(MUSIC_KEY, 1)); }
        set 
        {
            PlayerPrefs.SetInt(MUSIC_KEY, Convert.ToInt32(value));
            SoundPlayer.OnSFXChanged.Invoke();
        }
    }
    public static bool SFX
    {
        get { return Convert.ToBoolean(PlayerPrefs.GetInt(SOUND_KEY, 1)); }
        set 
        {
            PlayerPrefs.SetInt(SOUND_KEY, Convert.ToInt32(value));
            SoundPlayer.OnSFXChanged.Invoke();
        }
    }
    public static bool IsMicrophoneMode
    {
        get
        {
            return Convert.ToBoolean(PlayerPrefs.GetInt(IS_MICROPHONE_MODE_KEY, 0));
        }
        set
        {
            PlayerPrefs.SetInt(IS_MICROPHONE_MODE_KEY, Convert.ToInt32(value));
        }
    }
    public static float MicrophoneSensitivity
    {
        get { return PlayerPrefs.GetFloat(MICROPHONE_SENSITIVITY_KEY, 50); }
        set { PlayerPrefs.SetFloat(MICROPHONE_SENSITIVITY_KEY, value); }
    }
    public static bool IsRandomCharacter
    {
        get { return Convert.ToBoolean(PlayerPrefs.GetInt(IS_RANDOM_CHARACTER, 0)); }
        set{ PlayerPrefs.SetInt(IS_RANDOM_CHARACTER, Convert.ToInt32(value));}
    }
    public static bool IsRandomWorld
    {
        get { return Convert.ToBoolean(PlayerPrefs.GetInt(IS_RANDOM_WORLD, 0)); }
        set { PlayerPrefs.SetInt(IS_RANDOM_WORLD, Convert.ToInt32(value)); }
    }
    public static bool LikeMeClicked
    {
        get { return Convert.ToBoolean(PlayerPrefs.GetInt(LIKE_ME_CLICKED, 0)); }
        set { PlayerPrefs.SetInt(LIKE_ME_CLICKED, Convert.ToInt32(value)); }
    }
    public static bool RateMeClicked
    {
        get { return Convert.ToBoolean(PlayerPrefs.GetInt(RATE_ME_CLICKED, 0)); }
        set { PlayerPrefs.SetInt(RATE_ME_CLICKED, Convert.ToInt32(value)); }
    }
    public static DateTime LastTimeOfferShowed
    {
        get
        {
            string time = PlayerPrefs.GetString(LAST_TIME_OFFER_SHOWED, new System.DateTime(1990,1,1).ToString(CultureInfo.InvariantCulture));
            return DateTime.Parse(time, CultureInfo.InvariantCulture);
        }
        set
        {
            PlayerPrefs.SetString(LAST_TIME_OFFER_SHOWED, value.ToString(CultureInfo.InvariantCulture));
        }
    }
    public static DateTime NextCloudLoadTime
    {
        get
        {
            // A missing or empty value reads as midnight on 1 January 1970, which lies before any
            // current date.
            string nextLoadDate = PlayerPrefs.GetString(CLOUD_LOAD_TIME, null);
            if (nextLoadDate != null && nextLoadDate.Length > 0)
            {
                return DateTime.Parse(nextLoadDate, CultureInfo.InvariantCulture);
            }

            return new DateTime(1970, 1, 1, 0, 0, 0, 0);
        }
        set
        {
            PlayerPrefs.SetString(CLOUD_LOAD_TIME, value.ToString(CultureInfo.InvariantCulture));
        }
    }


    public static bool CompletedTutorial
    {
        get 
        {
            return Convert.ToBoolean(PlayerPrefs.GetInt(CompletedTutorial_KEY, 0));
        }
        set
        {
            PlayerPrefs.SetInt(CompletedTutorial_KEY, Convert.ToInt32(value));
        }
    }
    public static bool NewGumIndicatorSeen
    {
        get
        {
            return Convert.ToBoolean(PlayerPrefs.GetInt(NewGumIndicatorSeen_KEY, 0));
        }
        set
        {
            PlayerPrefs.SetInt(NewGumIndicatorSeen_KEY, Convert.ToInt32(value));
        }
    }
    /// <summary>
    /// Kept as a raw string that this class neither parses nor checks, and a missing key reads as
    /// empty.
    /// </summary>
    public static string AvailableGumsSeen
    {
        get
        {
            return PlayerPrefs.GetString(AvailableGumsSeen_KEY, string.Empty);
        }
        set
        {
            PlayerPrefs.SetString(AvailableGumsSeen_KEY, value);
        }
    }
    public static bool NewCharacterIndicatorSeen
    {
        get
        {
            return Convert.ToBoolean(PlayerPrefs.GetInt(NewCharacterIndicatorSeen_KEY, 0));
        }
        set
        {
            PlayerPrefs.SetInt(NewCharacterIndicatorSeen_KEY, Convert.ToInt32(value));
        }
    }
    public static string AvailableCharactersSeen
    {
        get
        {
            return PlayerPrefs.GetString(AvailableCharactersSeen_KEY, string.Empty);
        }
        set
        {
            PlayerPrefs.SetString(AvailableCharactersSeen_KEY, value);
        }
    }
    public static bool NewWorldIndicatorSeen
    {
        get
        {
            return Convert.ToBoolean(PlayerPrefs.GetInt(NewWorldIndicatorSeen_KEY, 0));
        }
        set
        {
            PlayerPrefs.SetInt(NewWorldIndicatorSeen_KEY, Convert.ToInt32(value));
        }
    }
    public static string WorldsSeenInIndicator
    {
        get
        {
            return PlayerPrefs.GetString(WorldsSeenInIndicator_KEY, string.Empty);
        }
        set
        {
            PlayerPrefs.SetString(WorldsSeenInIndicator_KEY, value);
        }
    }
    public static string WorldsSeenInTracker
    {
        get
        {
            return PlayerPrefs.GetString(WorldsSeenInTracker_KEY, string.Empty);
        }
        set
        {
            PlayerPrefs.SetString(WorldsSeenInTracker_KEY, value);
        }
    }
    public static DateTime FreeGiftNotificationTime
    {
        get
        {
            // Uses the IndependentFormat extension and CommonMethods.ReadIndependentDate instead
            // of invariant-culture strings, so these two keys must be written and read only
            // through that pair. A missing value reads as CommonGetters.OldDate.
            string timeString = PlayerPrefs.GetString(FreeGiftNotificationTime_KEY, CommonGetters.OldDate.IndependentFormat());
            return CommonMethods.ReadIndependentDate(timeString);
        }
        set
        {
            PlayerPrefs.SetString(FreeGiftNotificationTime_KEY, value.IndependentFormat());
        }
    }
    public static DateTime NewQuestsNotificationTime
    {
        get
        {
            string timeString = PlayerPrefs.GetString(NewQuestsNotificationTime_KEY, CommonGetters.OldDate.IndependentFormat());
            return CommonMethods.ReadIndependentDate(timeString);
        }
        set
        {
            PlayerPrefs.SetString(NewQuestsNotificationTime_KEY, value.IndependentFormat());
        }
    }
    public static int OnboardingQuestID
    {
        get
        {
            return PlayerPrefs.GetInt(OnboardingQuestID_KEY, 0);
        }
        set
        {
            PlayerPrefs.SetInt(OnboardingQuestID_KEY, value);
        }
    }
    public static bool IsEasterEgg
    {
        get
        {
            return Convert.ToBoolean(PlayerPrefs.GetInt(IsEasterEgg_KEY, 0));
        }
        set
        {
            PlayerPrefs.SetInt(IsEasterEgg_KEY, Convert.ToInt32(value));
        }
    }

    /// <summary>
    /// These start as empty delegates so the setters can invoke them without a null check.
    /// Subscribe with +=, because = would replace every other handler.
    /// </summary>
    public static Action<int> OnGumSelected = delegate { };
    public static Action<int> OnCharacterSelected = delegate { };
    public static Action<int> OnWorldSelected = delegate { };


    /// <summary>
    /// These strings are the names under which values persist on the device. Changing one makes its
    /// property lose the stored value and fall back to its default.
    /// </summary>
    private const string SESSION_TIME = "SESSION_TIME";
    private const string INSTALL_TIME = "INSTALL_TIME";
    private const string APP_STARTED_TIME = "APP_STARTED_TIME";
    private const string LAST_TIME_AD_SHOWED = "LAST_TIME_AD_SHOWED";
    private const string MAX_RETENTION_DAY = "MAX_RETENTION_DAY";
    private const string APP_RUN_TIMES = "APP_RUN_TIMES";
    private const string TIME_IN_APP = "TIME_IN_APP";
    private const string SELECTED_GUM_KEY = "SELECTED_GUM_KEY";
    private const string SELECTED_CHARACTER_KEY = "SELECTED_CHARACTER_KEY";
    private const string SELECTED_WORLD_KEY = "SELECTED_WORLD_KEY";
    private const string MUSIC_KEY = "MUSIC_KEY";
    private const string SOUND_KEY = "SOUND_KEY";
    private const string SHOP_GUMS_SCROLL_PHASE = "SHOP_GUMS_SCROLL_PHASE";
    private const string SHOP_CHARACTERS_SCROLL_PHASE = "SHOP_CHARACTERS_SCROLL_PHASE";
    private const string SHOP_WORLDS_SCROLL_PHASE = "SHOP_WORLDS_SCROLL_PHASE";
    private const string LIKE_ME_CLICKED = "LIKE_ME_CLICKED";
    private const string RATE_ME_CLICKED = "RATE_ME_CLICKED";
    private const string LAST_TIME_OFFER_SHOWED = "LAST_TIME_OFFER_SHOWED";

    private const string IS_RANDOM_CHARACTER = "IS_RANDOM_CHARACTER";
    private const string IS_RANDOM_WORLD = "IS_RANDOM_WORLD";
    private const string CLOUD_LOAD_TIME = "CLOUD_LOAD_TIME";
    /// <summary>
    /// The stored name differs from the constant's name, and only the string value matters to
    /// PlayerPrefs.
    /// </summary>
    private const string IS_MICROPHONE_MODE_KEY = "IS_MICROPHONE_MODE";
    private const string MICROPHONE_SENSITIVITY_KEY = "MICROPHONE_SENSITIVITY";

    private const string QuestCharacter_KEY = "QuestCharacter_KEY";
    private const string QuestGum_KEY = "QuestGum_KEY";
    private const string IsQuestSetupButtonPressed_KEY = "IsQuestSetupButtonPressed_KEY";

    private const string RandomSelectedCharacter_KEY = "RandomSelectedCharacter_KEY";
    private const string RandomSelectedWorld_KEY = "RandomSelectedWorld_KEY";

    private const string CompletedTutorial_KEY = "CompletedTutorial_KEY";

    private const string NewGumIndicatorSeen_KEY = "NewGumIndicatorSeen_KEY";
    private const string AvailableGumsSeen_KEY = "AvailableGumsSeen_KEY";

    private const string NewCharacterIndicatorSeen_KEY = "NewCharacterIndicatorSeen_KEY";
    private const string AvailableCharactersSeen_KEY = "AvailableCharactersSeen_KEY";

    private const string NewWorldIndicatorSeen_KEY = "NewWorldIndicatorSeen_KEY";
    private const string WorldsSeenInIndicator_KEY = "WorldsSeenInIndicator_KEY";
    private const string WorldsSeenInTracker_KEY = "WorldsSeenInTracker_KEY";

    private const string FreeGiftNotificationTime_KEY = "FreeGiftNotificationTime_KEY";
    private const string NewQuestsNotificationTime_KEY = "NewQuestsNotificationTime_KEY";

    private const string OnboardingQuestID_KEY = "OnboardingQuestID_KEY";
    private const string IsEasterEgg_KEY = "IsEasterEgg_KEY";
}
