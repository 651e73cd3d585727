/*
 * Wraps a List<T> as a PlayerDataSerializable whose JSON form is an array. Every mutation goes
 * through OnDataChanged, whose override here rebuilds the whole JSON array from the list before
 * the change goes up to the parent or the main store. Elements that are themselves
 * PlayerDataSerializable get this list as parent under the key "Data", so their own changes reach
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class PlayerDataList<T> : PlayerDataSerializable, IEnumerable<T> {
    /// <summary>
    /// Null until InitWithDefaults runs, which both base constructors do before anything else reads
    /// it.
    /// </summary>
    List<T> data;

    public PlayerDataList () {

    }

    public PlayerDataList (JSONNode node, string key) : base(node, key) {

    }

    public override JSONNode GetJSONNode () {
        // Falls back to an empty array when cachedData holds no array.
        JSONArray array = base.GetJSONNode().AsArray ;

        if(array == null) {
            array = new JSONArray();
        }
        return array;
    }

    #region Public methods
    public int Count {
        get {
            return data.Count;
        }
    }

    public void Add (T newObject) {
        TryCastAndInit(newObject, "Data");

        data.Add(newObject);
        OnDataChanged("Data", data);
    }

    public void Clear () {
        data.Clear();
        OnDataChanged("Data", data);
    }
    public void Remove (T toRemove) {
        data.Remove(toRemove);
        OnDataChanged("Data", data);
    }
    public void RemoveAt (int index) {
        data.RemoveAt(index);
        OnDataChanged("Data", data);
    }

    /// <summary>
    /// Returns a copy, so changing it neither alters the list nor triggers a save.
    /// </summary>
    public List<T> ToList () {
        return new List<T>(data);
    }
    #endregion

    public T this[int index] {
        get {
            return data[index];
        }
        set { 
            data[index] = value;
            OnDataChanged("Data", data);
        }
    }

    #region Override methods
    protected override void InitWithDefaults () {
        data = new List<T>();
    }


    protected override void GetDataToCloud () {
        AddListToContainer<T>(data);
    }

    protected override void ReadCloudData () {
        // Reads the array the base constructor placed in cachedData. If no array is there, it
        // falls back to the empty list that InitWithDefaults made.
        data = GetList(data);
        TryCastAndInitData();
    }

    protected override void ManageChangedData<TT> (string childKey, TT target) {
        AddListToContainer(data);
    }
    #endregion

    #region Private methods 
    private void TryCastAndInitData () {
        if (typeof(T).IsSubclassOf(typeof(PlayerDataSerializable))) {
            foreach (T variable in data) {
                CastAndInit(variable, "Data");
            }
        }
    }
    #endregion

    #region IEnumerable
    public IEnumerator<T> GetEnumerator () {
        return data.GetEnumerator();
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator () {
        return data.GetEnumerator();
    }
    #endregion
}
