/*
 * Wraps a PlayerDataContainer with key validation, a lock and a dirty flag that a saver reads
 * through ISaveable. SetValue and SetAsDirty raise the flag and OnSaved clears it. Lock turns both
 * setters into no-ops, while reads keep working. Values whose type argument counts as
 * PlayerDataSerializable are tagged with their key on every set and get, and SetAsOld clears those
 * tags on the container's cached objects.
 */
using System;
using JalvoVio;
using UnityEngine;

public class PlayerData : ISaveable
{
    private bool isLocked;
    PlayerDataContainer playerDataContainer;

    bool ISaveable.NeedSave
    {
        get { return isDirty; }
    }

    PlayerDataContainer ISaveable.Data
    {
        get { return playerDataContainer; }
    }

    void ISaveable.OnSaved()
    {
        isDirty = false;
    }

    private bool isDirty;
    PlayerDataKeyValidator keyValidator;

    public PlayerData(PlayerDataContainer playerDataContainer)
    {
        this.playerDataContainer = playerDataContainer;

        keyValidator = new PlayerDataKeyValidator();
    }

    /// <summary>
    /// The value is stored before it is tagged, and isDirty is set last, so a locked instance or a
    /// rejected key leaves both the container and the flag untouched.
    /// </summary>
    public void SetValue<T>(string key, T value)
    {
        if (isLocked)
            return;

        if (!keyValidator.IsValid(key))
        {
            Debug.LogError("Bad Key!");
            return;
        }

        playerDataContainer.Add(key, value);
        TryMarkAsSerializableClass(key, value);

        isDirty = true;
    }

    public T GetValue<T>(string key, T defaultValue)
    {
        T value = playerDataContainer.Get(key, defaultValue);
        TryMarkAsSerializableClass(key, value);
        return value;
    }

    public void SetAsDirty()
    {
        if (!isLocked)
            isDirty = true;
    }

    public void SetAsOld()
    {
        foreach (var playerDataKeyValuePair in playerDataContainer.cachedSerializedObjects)
        {
            if (playerDataKeyValuePair.Value != null)
            {
                playerDataKeyValuePair.Value.MarkAsNormalClass();
            }
        }
    }

    public void Lock()
    {
        isLocked = true;
    }

    public void Unlock()
    {
        isLocked = false;
    }

    private void TryMarkAsSerializableClass<T>(string key, T data)
    {
        // The class is decided from the type argument T alone, not from data's runtime type. The
        // cast goes through object because a generic T can't be cast straight to a class type.
        TypeClass typeClass = PlayerDataUtilities.GetTypeClass<T>();
        if (typeClass == TypeClass.PlayerDataSerializable)
        {
            PlayerDataSerializable playerdataSerializable = (PlayerDataSerializable)(object)data;
            playerdataSerializable.MarkAsSerializableClass(key);
        }
    }

    public bool Contains(string key)
    {
        return playerDataContainer.Contains(key);
    }
}
