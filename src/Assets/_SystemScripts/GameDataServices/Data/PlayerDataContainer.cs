/*
 * Holds one node of player data as a SimpleJSON tree and reads and writes typed values in it by
 * key. Add and Get branch on PlayerDataUtilities.GetTypeClass. Primitives are stored as strings
 * and converted back on read. PlayerDataSerializable objects are stored as their JSON node and
 * also kept in cachedSerializedObjects, and JSON arrays are stored as they are. The cache makes
 * repeated Gets of one key return the same object, so changes made to it are kept between reads.
 * MergeUnknownData fills in missing keys from other containers.
 */
using System.Collections.Generic;
using System;
using SimpleJSON;
using UnityEngine;
using System.Linq;

public class PlayerDataContainer {
    private JSONNode jsonData = new JSONClass();

    /// <summary>
    /// Keyed by the same strings as the JSON. It is filled by Add and by the first Get of a
    /// serializable key, and MergeUnknownData leaves it as is.
    /// </summary>
    public Dictionary<string, PlayerDataSerializable> cachedSerializedObjects;

    public PlayerDataContainer() {
        cachedSerializedObjects = new Dictionary<string, PlayerDataSerializable>();
        jsonData = new JSONClass();
    }

    /// <summary>
    /// When parsing gives no node, the container starts as an empty JSON object instead of holding
    /// null.
    /// </summary>
    public PlayerDataContainer(string JSON) {
        cachedSerializedObjects = new Dictionary<string, PlayerDataSerializable>();
        jsonData = JSONNode.Parse(JSON);

        if(jsonData == null) {
            jsonData = new JSONClass();
            Debug.LogWarning("Cannot parse Json data");
        }
    }
    
    public PlayerDataContainer(JSONArray JSON) {
        cachedSerializedObjects = new Dictionary<string, PlayerDataSerializable>();
        jsonData = JSON;

        if(jsonData == null) {
            jsonData = new JSONClass();
            Debug.LogWarning("Cannot parse Json data");
        }
    }

    /// <summary>
    /// Linear scan over the top-level object keys, run on every Get and for every key in
    /// MergeUnknownData.
    /// </summary>
    public bool Contains (string key) {
        foreach (KeyValuePair<string, JSONNode> pair in jsonData.AsObject) {
            if(pair.Key == key) {
                return true;
            }
        }

        return false;
    }

    public void Add<T> (string key, T value) {
        TypeClass type = PlayerDataUtilities.GetTypeClass<T>();
        switch(type) {
            case TypeClass.Primitive:
                // Primitives are kept as text, e.g. 250 becomes "250", and Get converts them back
                // with Convert.ChangeType.
                jsonData[key] = value.ToString();
                break;
            case TypeClass.PlayerDataSerializable:
                PlayerDataSerializable serializableClass = (PlayerDataSerializable) (object) value;
                cachedSerializedObjects[key] = serializableClass;
                jsonData[key] = serializableClass.GetJSONNode();
                break;
            case TypeClass.JSONArray:
                JSONArray jsonArray = (JSONArray) (object) value;
                jsonData[key] = jsonArray;
                break;
            default:
                break;
        }
    }

    public T Get<T> (string key, T defaultValue) {
        try {
            object returnObject = null;
            if(Contains(key)) {
                TypeClass type = PlayerDataUtilities.GetTypeClass<T>();
                switch(type) {
                    case TypeClass.Primitive:
                        returnObject = jsonData[key].Value;
                        break;
                    case TypeClass.PlayerDataSerializable:
                        if(!cachedSerializedObjects.ContainsKey(key)) {
                            // The first read of a serializable key builds it through its
                            // (JSONNode, string) constructor and caches it, so later reads return
                            // that instance.
                            PlayerDataSerializable tmp = (PlayerDataSerializable) Activator.CreateInstance(typeof(T), jsonData[key], key);
                            cachedSerializedObjects[key] = tmp;
                            returnObject = tmp;
                        }
                        else {
                            returnObject = cachedSerializedObjects[key];
                        }
                        break;
                    case TypeClass.JSONArray:
                        returnObject = jsonData[key].AsArray;
                        break;
                    default:
                        break;
                }
            }
            else {
                return defaultValue;
            }

            return PlayerDataUtilities.ChangeType<T>(returnObject);
        }
        catch(Exception) {
            Debug.LogWarning(string.Format("Cloud variable :{0} deserialization failed", key));
            return defaultValue;
        }
    }

    public override string ToString () {
        return jsonData.ToString();
    }

    public JSONNode GetJSONNode () {
        return jsonData;
    }

    /// <summary>
    /// Copies into this container every key it does not have yet,
    /// first from the newer container, then from the older one.
    /// </summary>
    /// <param name="older"></param>
    /// <param name="newer"></param>
    public void MergeUnknownData (PlayerDataContainer older, PlayerDataContainer newer) {
        if (newer != null) {
            foreach (KeyValuePair<string, JSONNode> pair in newer.jsonData.AsObject) {
                if (!Contains(pair.Key)) {
                    // Keys already present are kept, and newer is copied first so it wins over
                    // older. Example: this {A}, newer {A, B:2}, older {B:3, C} leaves A unchanged,
                    // takes B as 2 and adds C from older.
                    jsonData[pair.Key] = pair.Value;
                }
            }
        }
        if (older != null) {
            foreach (KeyValuePair<string, JSONNode> pair in older.jsonData.AsObject) {
                if(!Contains(pair.Key)) {
                    jsonData[pair.Key] = pair.Value;
                }
            }
        }
    }
}
