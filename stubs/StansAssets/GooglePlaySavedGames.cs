// Stand-in for Google Play's saved games (Stan's Assets' saved-games manager; the service is not here): each snapshot is a file under Application.persistentDataPath, so a later start loads it.
using System.IO;
using SA.Common.Pattern;
using UnityEngine;

public class GooglePlaySavedGamesManager : Singleton<GooglePlaySavedGamesManager>
{
    public string LoadSnapshot(string name)
    {
        string path = SnapshotPath(name);
        return File.Exists(path) ? File.ReadAllText(path) : null;
    }

    public void SaveSnapshot(string name, string data)
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(SnapshotPath(name), data);
        Debug.Log("GooglePlaySavedGamesManager: snapshot " + name + " saved");
    }

    private static string SnapshotPath(string name)
    {
        return Path.Combine(Application.persistentDataPath, name + ".snapshot");
    }
}
