/*
 * Turns a saved JSON string into a PlayerDataContainer. If construction throws, it logs a warning
 * and returns an empty container.
 */
using UnityEngine;

public class PlayerDataReader  {
    private string data;

    public PlayerDataReader(string data)
    {
        this.data = data;
    }

    public PlayerDataContainer ReadData () {
        try {
            return Read();
        }
        catch(System.Exception e) {
            Debug.LogWarning ("Cannot deserialize data " + e.Message);
            return new PlayerDataContainer();
        }
    }

    private PlayerDataContainer Read () {
        return new PlayerDataContainer(data);
    }
}
