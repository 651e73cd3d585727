/*
 * Base for player data objects that live in a tree of JSON nodes and push their changes up to the
 * main store. Subclasses supply InitWithDefaults, ReadCloudData and GetDataToCloud. The
 * constructors call these in a fixed order inside a static initialization stack, which suppresses
 * change propagation while any object is being built. After that, OnDataChanged updates the
 * object's own cachedData and then forwards to its parent, which stores the child under its key.
 * This repeats until a root marked with MarkAsSerializableClass hands itself to
 * PlayerDataFacadeMain.SetDirty.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using SimpleJSON;

public abstract class PlayerDataSerializable {

    public PlayerDataSerializable () {
        // Defaults are set and written into cachedData while propagation is suppressed.
        initializationStack.Push(true);
        InitWithDefaults();
        GetDataToCloud();
        initializationStack.Pop();
    }

    public PlayerDataSerializable (JSONNode node, string key) {
        initializationStack.Push(true);
        cachedData = new PlayerDataContainer(node.ToString());
        SetKey(key);

        InitWithDefaults();
        // Re-created from the stored node so ReadCloudData sees the saved values, discarding
        // anything InitWithDefaults wrote into cachedData. GetDataToCloud then writes the values
        // that were read back.
        cachedData = new PlayerDataContainer(node.ToString());
        ReadCloudData();
        GetDataToCloud();

        initializationStack.Pop();
    }

    protected abstract void InitWithDefaults ();
    protected abstract void ReadCloudData ();
    protected abstract void GetDataToCloud ();

    protected string key = string.Empty;
    protected PlayerDataContainer cachedData = new PlayerDataContainer();
    /// <summary>
    /// True only for roots marked with MarkAsSerializableClass, and it decides whether a parentless
    /// object reaches the main store.
    /// </summary>
    private bool isSerialized ;
    protected PlayerDataSerializable parent;

    #region Internal class methods

    #region Public methods
    public void MarkAsSerializableClass(string key) {
        SetKey(key);
        isSerialized = true;
    }

    public void MarkAsNormalClass () {
        isSerialized = false;
    }

    private void SetKey(string key) {
        this.key = key;
    }

    public virtual JSONNode GetJSONNode () {
        return cachedData.GetJSONNode();
    }

    #endregion

    #region Setter / Getter

    protected virtual void AddToContainer<T>(string key, T data) {
        cachedData.Add(key, data);

        TryCastAndInit<T>(data, key);
    }

    protected virtual void AddListToContainer<T>(List<T> data) {
        JSONArray jsonArray = CreateJsonArrayFromList<T>(data);
        cachedData = new PlayerDataContainer(jsonArray);
        TryCastAndInit(data, key);
    }

    protected T Get<T>(string key, T defaultValue) {
        T returnValue = cachedData.Get<T>(key, defaultValue);

        TryCastAndInit<T>(returnValue, key);

        return returnValue;
    }

    protected List<T> GetList<T> (List<T> defaultValue) {
        // Example: stored ["3","7"] read as int gives [3, 7]. Serializable elements are rebuilt
        // from their nodes with this object's key.
        JSONArray jsonArray =  cachedData.GetJSONNode().AsArray;

        if(jsonArray == null) {
            jsonArray = CreateJsonArrayFromList(defaultValue);
        }

        List<T> toReturn = new List<T>();

        switch(PlayerDataUtilities.GetTypeClass<T>()) {
            case TypeClass.Primitive:
                foreach (JSONNode node in jsonArray) {
                    toReturn.Add(PlayerDataUtilities.ChangeType<T>(node.Value));
                }
                break;
            case TypeClass.PlayerDataSerializable:
                foreach (JSONNode node in jsonArray) {
                    object tmp = Activator.CreateInstance(typeof(T), node, key);
                    T castTmp = PlayerDataUtilities.ChangeType<T>(tmp);
                    toReturn.Add(castTmp);
                }
                break;
            default:
                throw new Exception("Not supported");
        }

        return toReturn;
    }

    private JSONArray CreateJsonArrayFromList<T>(List<T> data) {
        JSONArray jsonArray = new JSONArray();
        switch (PlayerDataUtilities.GetTypeClass<T>()) {
            case TypeClass.Primitive:
                foreach (T variable in data) {
                    // SimpleJSON's JSONArray ignores the string key on set and appends, so
                    // elements keep list order. Types other than primitives and serializables give
                    // an empty array.
                    jsonArray[key] = variable.ToString();
                }
                break;
            case TypeClass.PlayerDataSerializable:
                foreach (T variable in data) {
                    PlayerDataSerializable serializableClass = (PlayerDataSerializable) (object) variable;
                    jsonArray[key] = serializableClass.GetJSONNode();
                }
                break;
            default:
                break;
        }

        return jsonArray;
    }

    #endregion

    protected void TryCastAndInit<T>(T variable, string key) {
        if (typeof(T).IsSubclassOf(typeof(PlayerDataSerializable))) {
            CastAndInit<T>(variable, key);
        }
    }

    protected void CastAndInit<T>(T variable, string key) {
        PlayerDataSerializable serializableVariable = (PlayerDataSerializable) (object) variable;
        // Calls private setters on another instance, which C# allows within the same class. The
        // child then reports its changes to this object.
        serializableVariable.SetParent(this);
        serializableVariable.SetKey(key);
    }

    protected void OnDataChanged<T>(string childKey, T target) {
        // Runs even during initialization, so the local container stays current while propagation
        // is suppressed.
        ManageChangedData<T>(childKey, target);

        if (IsDuringInitialization()) {
            return;
        }

        if (parent != null) {
            // The parent re-stores this object under its own key and repeats the step, so a change
            // climbs the tree to the root.
            parent.OnDataChanged(key, this);
        }
        else if(isSerialized) {
            PlayerDataFacadeMain.SetDirty(key, this);
        }
        else {
            UnityEngine.Debug.LogWarning("This object will be not serialized to persistenet data, because is not set to Serialized or dont have parent");
        }
    }

    protected virtual void ManageChangedData<T>(string childKey, T target) {
        AddToContainer(childKey, target);
    }

    protected bool IsDuringInitialization () {
        return initializationStack.Count > 0;
    }

    private void SetParent (PlayerDataSerializable parent) {
        this.parent = parent;
    }
    #endregion

    public override string ToString () {
        return cachedData.ToString();
    }

    /// <summary>
    /// Copies into this object's container every key it does not have yet,
    /// first from the newer object, then from the older one.
    /// </summary>
    /// <param name="older"></param>
    /// <param name="newer"></param>
    public void MergeUnknownData (PlayerDataSerializable older, PlayerDataSerializable newer) {
        PlayerDataContainer olderContainer = (older!=null) ? older.cachedData : null;
        PlayerDataContainer newerContainer = (newer!=null) ? newer.cachedData : null;

        cachedData.MergeUnknownData(olderContainer, newerContainer);
    }

    /// <summary>
    /// Static, so one stack is shared by all instances. Nested construction, such as list elements
    /// built inside a parent's ReadCloudData, keeps suppression on until the outermost constructor
    /// pops.
    /// </summary>
    private static Stack<bool> initializationStack = new Stack<bool>(); 
}
