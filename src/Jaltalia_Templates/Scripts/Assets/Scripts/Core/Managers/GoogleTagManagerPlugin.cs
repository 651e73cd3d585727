/*
 * Wraps a native Google Tag Manager container, through a Java plugin object on Android and
 * GTMIOSProxy on iOS. It reads values from a GoogleTagEditorMode component instead in dummy mode,
 * in the editor, on Apple TV, or when a container read fails. At startup it pushes player flags
 * into the data layer and loads the container. A player without an experiment key is offered
 * weighted candidate experiment IDs until the container returns a key, and the result is saved in
 * PlayerPrefs. Typed getters cache container reads by name for one to one and a half hours.
 */
using Jaltalia.SocialClub;
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoogleTagManagerPlugin : Singleton<GoogleTagManagerPlugin>
{
    public string containerID;
    public string IOSContainerID;

    public string binaryContainerName;

    /// <summary>
    /// Created only on Android devices outside dummy mode, and every Android branch below calls it.
    /// </summary>
    private AndroidJavaObject GTMPlugin;
    private GTMIOSProxy gtmIosProxy;
    private bool loaded = false;

    private GoogleTagEditorMode googleTagEditor;

    private List<CachedValue<double>> cachedDoubles = new List<CachedValue<double>>();
    private List<CachedValue<long>> cachedLongs = new List<CachedValue<long>>();
    private List<CachedValue<string>> cachedStrings = new List<CachedValue<string>>();
    private List<CachedValue<bool>> cachedBools = new List<CachedValue<bool>>();

    private bool dummyMode => DBs.BuildSettingsDB.GtmDummyMode || Application.isEditor || PlatformRecognition.IsAppleTV;

    protected override void Awakened()
    {
        googleTagEditor = GetComponent<GoogleTagEditorMode>();

        // In dummy mode no native object is created and no experiment is assigned, so the getters
        // read editor values only.
        if(dummyMode == false)
        {
            if(PlatformRecognition.IsAndroidDevice)
            {
                AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject activity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                GTMPlugin = new AndroidJavaObject("com.telrenex.gtm.GTMPlugin", activity, gameObject.name);
            }
            else if(PlatformRecognition.IsIOSMobile)
            {
                gtmIosProxy = new GTMIOSProxy();
                // On iOS, a container refresh is scheduled for five seconds after startup.
                Invoke("Refresh", 5.0f);
            }

            Initialize();

            
            // Outside dummy mode, only a failed Android load or a platform that is neither Android
            // nor iOS leaves this false.
            if (loaded == false)
            {
                Debug.LogError("TagManagerLoadError");
            }
            Debug.Log("GoogleTagManager IsDefault: " + IsDefault());
        }
    }

    private void PushCustomConditionsToDataLayer()
    {
    }

    void Initialize()
    {
        PushCustomConditionsToDataLayer();
        // PlayerPrefs.GetString returns an empty string for a missing key, so on a first launch an
        // empty ID is pushed.
        PushValueToDataLayer("expID", PlayerPrefs.GetString("GTM_EXP_ID"));

        // A player counts as new until GTM_OLD_PLAYER is written at the end of the first
        // Initialize, so IsNewPlayer is "True" throughout that first run.
        var IsNewPlayer = !PlayerPrefs.HasKey("GTM_OLD_PLAYER");
        PushValueToDataLayer("IsNewPlayer", IsNewPlayer.ToString());

        var NeverHadExp = !PlayerPrefs.HasKey("GTM_HAD_EXP");
        PushValueToDataLayer("NeverHadExp", NeverHadExp.ToString());
        
        LoadContainer();

        // The forced read skips the cache, so the key comes from the container that was just
        // loaded.
        var containedExpKey = GetString("expKey", true);

        // An experiment is drawn only for a live container that has no expKey. A default
        // container, or one that already has a key, just saves that key as the player's experiment
        // ID.
        if(IsDefault() == false && (containedExpKey == string.Empty || containedExpKey == null))
        {
            var expID = string.Empty;
            var weights = GetString("ExperimentWeights", true);
            var expIDList = GetExpIDList(weights);
            PushValueToDataLayer("expID", "0");

            // Each pass pushes the next candidate, reloads the container and reads expKey again;
            // the first non-empty key is kept and sets GTM_HAD_EXP. Example: for candidates [B, A,
            // A], B is tried first; if it yields no key, A is tried, and A is tried a second time
            // if that also fails. If every candidate fails, an empty ID is saved.
            while(expID.Length == 0 && expIDList.Count > 0)
            {
                var expIDtoTry = expIDList[0];
                expIDList.RemoveAt(0);
                PushValueToDataLayer("expID", expIDtoTry);
                LoadContainer();
                // GetString can return null when it falls back to a missing editor entry, so null
                // is turned into empty for the length check.
                expID = GetString("expKey", true) ?? string.Empty;
                if (expID.Length > 0)
                {
                    PlayerPrefs.SetString("GTM_HAD_EXP", "True");
                    break;
                }
            }
            PlayerPrefs.SetString("GTM_EXP_ID", expID);
        }
        else
        {
            PlayerPrefs.SetString("GTM_EXP_ID", containedExpKey);
        }

        PlayerPrefs.SetString("GTM_OLD_PLAYER", "True");
    }

    void LoadContainer()
    {

        if (PlatformRecognition.IsAndroidDevice)
        {
            loaded = GTMPlugin.Call<bool>("Initialize", containerID, binaryContainerName, false);
        }
        else if (PlatformRecognition.IsIOSMobile)
        {
            gtmIosProxy.Initialize(IOSContainerID, 3.0, false);
            loaded = true;
        }
    }

    /// <summary>
    /// Each typed getter reads editor values in dummy mode. Otherwise it reads through the cache,
    /// and uses the editor value when the container read throws, for example on an empty string.
    /// </summary>
    public string GetString(string valueName, bool forceRefresh = false)
    {
        if(dummyMode)
        {
            return GetEditorValue<string>(valueName);
        }

        try
        {
            return GetValue<string>(valueName, cachedStrings, forceRefresh);
        }
        catch (Exception)
        {
            Debug.LogError("GTM. No Value found in container, using default fromEditor. ValueName: " + valueName);
            return GetEditorValue<string>(valueName);
        }
        
    }

    public bool GetBool(string valueName, bool forceRefresh = false)
    {

        if (dummyMode)
        {
            return GetEditorValue<bool>(valueName);
        }

        try
        {
            return GetValue<bool>(valueName, cachedBools, forceRefresh);
        }
        catch (Exception)
        {
            Debug.LogError("GTM. No Value found in container, using default fromEditor. ValueName: " + valueName);
            return GetEditorValue<bool>(valueName);
        }      
    }

    public long GetLong(string valueName, bool forceRefresh = false)
    {

        if (dummyMode)
        {
            return GetEditorValue<long>(valueName);
        }

        try
        {
            return GetValue<long>(valueName, cachedLongs, forceRefresh);
        }
        catch (Exception)
        {
            Debug.LogError("GTM. No Value found in container, using default fromEditor. ValueName: " + valueName);
            return GetEditorValue<long>(valueName);
        }        
    }

    public double GetDouble(string valueName, bool forceRefresh = false)
    {
        if (dummyMode)
        {
            return GetEditorValue<double>(valueName);
        }
        
        try
        {
            return GetValue<double>(valueName, cachedDoubles, forceRefresh);
        }
        catch (Exception)
        {
            Debug.LogError("GTM. No Value found in container, using default fromEditor. ValueName: " + valueName);
            return GetEditorValue<double>(valueName);
        }
        
    }

    public int GetInt(string valueName, bool forceRefresh = false)
    {
        // Convert.ToInt32 throws OverflowException when the long is out of int range, for example
        // 3000000000.
        return Convert.ToInt32(GetLong(valueName, forceRefresh));
    }

    public float GetFloat(string valueName, bool forceRefresh = false)
    {
        return Convert.ToSingle(GetDouble(valueName, forceRefresh));
    }

    //------------------------GTM Container------------------------------
    private T GetContainerValue<T>(string valueName)
    {
        //Value was not cached, need to get container value:
        if(typeof(T) ==  typeof(string))
        {
            string valueStr;

            if (PlatformRecognition.IsAndroidDevice)
            {
                valueStr = GTMPlugin.Call<string>("GetString", valueName);
            }
            else
            {
                valueStr = gtmIosProxy.StringForKey(valueName);
            }

            // Only strings are checked for emptiness, and this throw is what sends GetString to
            // its editor fallback.
            if (string.IsNullOrEmpty(valueStr))
            {
                throw new Exception("GTM. String from container is null or empty");
            }

            return (T)Convert.ChangeType(valueStr, typeof(T));
        }
        else if(typeof(T) == typeof(bool))
        {
            if (PlatformRecognition.IsAndroidDevice)
            {
                // On Android the plugin returns T directly; on iOS the proxy result is converted
                // with Convert.ChangeType.
                return GTMPlugin.Call<T>("GetBool", valueName);
            }
            else
            {
                return (T)Convert.ChangeType(gtmIosProxy.BoolForKey(valueName), typeof(T));
            }
        }
        else if(typeof(T) == typeof(long))
        {
            if (PlatformRecognition.IsAndroidDevice)
            {
                return GTMPlugin.Call<T>("GetLong", valueName);
            }
            else
            {
                return (T)Convert.ChangeType(gtmIosProxy.LongForKey(valueName), typeof(T));
            }
        }
        else if(typeof(T) == typeof(double))
        {
            if (PlatformRecognition.IsAndroidDevice)
            {
                return GTMPlugin.Call<T>("GetDouble", valueName);
            }
            else
            {
                return (T)Convert.ChangeType(gtmIosProxy.DoubleForKey(valueName), typeof(T));
            }
        }        
        
        // Any type other than string, bool, long or double gets its default value.
        return default(T);
    }

    private T GetValue<T>(string valueName, List<CachedValue<T>> cachedList, bool forceRefresh)
    {
        var value = default(T);
        var foundCachedValue = cachedList.Find(x => x.name == valueName);
        // The value is read again when forced, when no entry has this name, or when the entry is
        // older than its timeToCache hours. Example: an entry with timeToCache 1.2 that was cached
        // 80 minutes ago is 1.33 hours old, so it is read again.
        if (forceRefresh || foundCachedValue == null ||
            (DateTime.Now - foundCachedValue.refreshedTime).TotalHours > foundCachedValue.timeToCache)
        {
            // If this throws, the old entry stays in the cache and the exception reaches the
            // public getter.
            value = GetContainerValue<T>(valueName);

            //Refresh the cached value / id:
            if(cachedList.Contains(foundCachedValue))
            {
                // The stale entry is removed before the new one is added, so each name has at most
                // one entry.
                cachedList.Remove(foundCachedValue);
            }
            foundCachedValue = new CachedValue<T>(valueName, value);
            cachedList.Add(foundCachedValue);
        }
        else
        {
            value = foundCachedValue.value;
        }

        return value;
    }

    //------------------------Editor Container---------------------------
    private T GetEditorValue<T>(string valueName)
    {

        var editorValue = googleTagEditor.editorValues.Find(x => x.key == valueName);

        // A missing key logs an error and returns default(T): null, false or 0.
        if(editorValue == null)
        {
            Debug.LogError("GTM. No Value found in editor mode! ValueName: " + valueName);
            return default(T);
        }

        if (typeof(T) == typeof(string))
        {
            // Convert.ChangeType throws if the stored value cannot be converted to the requested
            // type.
            return (T)Convert.ChangeType(editorValue.value, typeof(string));
        }
        else if (typeof(T) == typeof(bool))
        {
            return (T)Convert.ChangeType(editorValue.value, typeof(bool));
        }
        else if (typeof(T) == typeof(long))
        {
            return (T)Convert.ChangeType(editorValue.value, typeof(long));
        }
        else if (typeof(T) == typeof(double))
        {
            return (T)Convert.ChangeType(editorValue.value, typeof(double));
        }

        return default(T);

    }

    /// <summary>
    /// The data-layer methods, Refresh and GetLastRefreshTime do nothing, or return empty or 0, on
    /// platforms other than Android and iOS mobile.
    /// </summary>
    public void PushValueToDataLayer(string key, string value)
    {
        if (PlatformRecognition.IsAndroidDevice)
        {
            GTMPlugin.Call("PushValueToDataLayer", key, value);
        }
        else if (PlatformRecognition.IsIOSMobile)
        {
            gtmIosProxy.PushValueToDataLayer(key, value);
        }
    }

    public string GetValueFromDataLayer(string key)
    {
        if (PlatformRecognition.IsAndroidDevice)
        {
            return GTMPlugin.Call<string>("GetValueFromDataLayer", key);
        }
        else if (PlatformRecognition.IsIOSMobile)
        {
            return gtmIosProxy.GetValueFromDataLayer(key);
        }

        return string.Empty;
    }

    public void Refresh()
    {
        if (PlatformRecognition.IsAndroidDevice)
        {
            GTMPlugin.Call("Refresh");
        }
        else if (PlatformRecognition.IsIOSMobile)
        {
            gtmIosProxy.Refresh();
        }

    }

    public long GetLastRefreshTime()
    {
        if (PlatformRecognition.IsAndroidDevice)
        {
            return GTMPlugin.Call<long>("GetLastRefreshTime");
        }
        else if (PlatformRecognition.IsIOSMobile)
        {
            return Convert.ToInt64(gtmIosProxy.LastRefreshTime());
        }

        return 0;
    }

    public bool IsDefault()
    {
        if(dummyMode)
        {
            // Dummy mode and platforms without a native container both count as the default
            // container.
            return true;
        }

        if (PlatformRecognition.IsAndroidDevice)
        {
            return GTMPlugin.Call<bool>("IsDefault");
        }
        else if (PlatformRecognition.IsIOSMobile)
        {
            return gtmIosProxy.IsDefault();
        }

        return true;
    }

    public bool IsLoaded()
    {
        return loaded;
    }

    private bool StringArrayContains(string[] array, string target)
    {
        foreach(var item in array)
        {
            if (item == target)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Turns text such as "A-2;B-1;" into a shuffled list with each ID repeated as many times as
    /// its weight. The trailing semicolon is trimmed, the entries become [A, A, B], and random
    /// elements are then moved out one at a time, so an ID with a higher weight is more likely to
    /// be tried early. Empty text gives an empty list.
    /// </summary>
    private List<string> GetExpIDList(string weightsText)
    {
        var expIDList = new List<string>();

        var temporalList = new List<string>();

        if (weightsText.Length == 0)
        {
            return expIDList;
        }

        weightsText = weightsText.TrimEnd(';');

        var expIDs = weightsText.Split(';');

        //Relleno la temporal lista de IDs:
        foreach (var item in expIDs)
        {
            var expIDCant = item.Split('-');
            // A weight of 0 adds nothing. A weight that is not an integer makes int.Parse throw,
            // and an entry with no hyphen throws IndexOutOfRangeException.
            for (var i = 0; i < int.Parse(expIDCant[1]); i++)
            {
                temporalList.Add(expIDCant[0]);
            }
        }

        var temporalListCount = temporalList.Count;

        //Desordeno la lista y la paso a definitiva
        for (var i = temporalListCount - 1; i >= 0; i--)
        {
            // The int overload of Random.Range excludes its upper bound, so r covers every
            // remaining index from 0 to i.
            var r = UnityEngine.Random.Range(0, i + 1);
            expIDList.Add(temporalList[r]);
            temporalList.RemoveAt(r);
        }

        return expIDList;
    }

    /// <summary>
    /// Holds one cached container value and the time it was read. timeToCache is drawn between 1
    /// and 1.5 hours, so values cached together do not all expire at the same moment.
    /// </summary>
    public class CachedValue<T>
    {
        public T value;
        public string name;
        public DateTime refreshedTime;
        public float timeToCache = 0;

        public CachedValue(string name, T value)
        {
            this.name = name;
            this.value = value;
            refreshedTime = DateTime.Now;

            timeToCache = UnityEngine.Random.Range(1f, 1.5f);
        }
    }
}
