/*
 * Keeps one live instance per T: the first Awake stores its component as Instance and calls
 * Awakened, and any later copy destroys its own GameObject.
 */
using UnityEngine;

public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;
    public static T Instance { get { return _instance; } }

    protected Singleton() { }

    public void Awake()
    {
        if (_instance != null)
        {
            Destroy(gameObject);
            return;
        }

        if (!(this is T))
            Debug.LogError("Error type");
        _instance = gameObject.GetComponent<T>();
        Awakened();
    }

    protected virtual void Awakened() { }

}
