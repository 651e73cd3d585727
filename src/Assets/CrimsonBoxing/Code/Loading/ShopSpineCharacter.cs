/*
 * Loads a shop character prefab from Resources asynchronously, instantiates it under a given
 * parent, and hands the resulting SkeletonGraphic to callers. Prefabs are cached by resource path,
 * and their main and mask textures by character ID, in static dictionaries shared by every
 * instance. Load either starts loading at once or, when the object is inactive, defers it to
 * OnEnable. Callbacks passed to CallAction before the instance exists are queued and run once it
 * is created. Unload destroys the instance, clears all shared caches and releases cached textures,
 * except those of the selected character.
 */
using Spine.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 
/// ShopSpineCharacter handles requesting resources from Resources folder and spawns Character Prefabs on demand.
/// The logic was created to support frequent loading and unloading of character resources
/// </summary>
/// 

public class ShopSpineCharacter : MonoBehaviour
{
    [SerializeField]
    GameObject loadingAnimationObject;

    /// <summary>
    /// Texture caches keyed by character ID; they only record textures so UnloadAssets can release
    /// them with Resources.UnloadAsset.
    /// </summary>
    static Dictionary<int, Texture> cachedMainTex = new Dictionary<int, Texture>();
    static Dictionary<int, Texture> cachedMasks = new Dictionary<int, Texture>();
    /// <summary>
    /// Keyed by the full resource path built in LoadCharacter; a hit skips the async request
    /// entirely.
    /// </summary>
    static Dictionary<string, GameObject> cachedPrefabs = new Dictionary<string, GameObject>();

    ResourceRequest characterRequest;
    SkeletonGraphic spineCharacter;
    Transform parent;
    bool loadOnEnable;
    int characterID;
    int loadedCharacterID;
    /// <summary>
    /// Starts as a no-op delegate so it can be invoked without a null check; callbacks are appended
    /// with += and the field is reset after they run.
    /// </summary>
    Action<SkeletonGraphic> spineCharacterActions = (a) => { };
    Coroutine loadCoroutine;
    GameObject prefab;

    /// <summary>
    /// The target ID and parent are stored first so a deferred load in OnEnable uses them later.
    /// </summary>
    public void Load(int characterID, Transform parent)
    {
        this.parent = parent;
        this.characterID = characterID;

        if (gameObject.activeInHierarchy)
        {
            LoadCharacter(characterID);
            loadOnEnable = false;
        }
        else
        {
            loadOnEnable = true;
        }
    }

    public void Unload()
    {
        UnloadAssets();

        if (spineCharacter != null)
        {
            Destroy(spineCharacter.gameObject);
        }
        spineCharacter = null;
        prefab = null;

        RestartState();
    }

    /// <summary>
    /// Because the caches are static, this clears them for every ShopSpineCharacter, not just this
    /// one.
    /// </summary>
    void UnloadAssets()
    {
        cachedPrefabs = new Dictionary<string, GameObject>();

        foreach (var item in cachedMainTex)
        {
            // The selected character's textures stay loaded, but its entries are still dropped
            // when the dictionary is replaced below.
            if (item.Key != DeviceData.SelectedCharacter)
            {
                Resources.UnloadAsset(item.Value);
            }
        }
        cachedMainTex = new Dictionary<int, Texture>();

        foreach (var item in cachedMasks)
        {
            if (item.Key != DeviceData.SelectedCharacter)
            {
                Resources.UnloadAsset(item.Value);
            }
        }
        cachedMasks = new Dictionary<int, Texture>();
    }
    /// <summary>
    /// Runs the action immediately if the character already exists, otherwise queues it until
    /// CreateSpineCharacterInstance; RestartState discards queued actions.
    /// </summary>
    public void CallAction(Action<SkeletonGraphic> action)
    {
        if (spineCharacter != null)
        {
            action(spineCharacter);
            return;
        }

        spineCharacterActions += action;
    }

    private void OnEnable()
    {
        if (loadOnEnable)
        {
            LoadCharacter(characterID);
            loadOnEnable = false;
        }
    }

    private void OnDisable()
    {
        // Only an in-flight load is interrupted; it is flagged to restart from characterID on the
        // next OnEnable.
        if (loadCoroutine != null)
        {
            StopAllCoroutines();
            loadCoroutine = null;

            loadOnEnable = true;
            characterRequest = null;
        }
    }

    void RestartState()
    {
        StopAllCoroutines();
        loadCoroutine = null;
        characterRequest = null;
        spineCharacterActions = (a) => { };

        loadOnEnable = false;
    }

    void LoadCharacter(int characterID)
    {
        loadingAnimationObject.SetActive(true);

        loadedCharacterID = characterID;
        // loadedCharacterID is set before the cache check so AddCashedPrefab records textures
        // under the ID actually being loaded, including the fallback 0.
        string path = "CharactersCanvas/Character" + CharacterVisualInfo.GetCharacterResourcesName(characterID);

        if (cachedPrefabs.ContainsKey(path))
        {
            var cachedPrefab = cachedPrefabs[path];
            CreateSpineCharacterInstance(cachedPrefab);
        }
        else
        {
            loadCoroutine = StartCoroutine(CharacterRequestCor(path));
        }

    }

    IEnumerator CharacterRequestCor(string path)
    {
        // Requests closer to the selected character get higher load priority: for example, a
        // distance of 1 gives priority 99.
        var distance = GetDistanceFromSelectedCharacter();
        characterRequest = Resources.LoadAsync<GameObject>(path);
        characterRequest.priority = 100 - distance;

        yield return characterRequest;

        if (characterRequest.asset != null)
        {
            prefab = (GameObject)characterRequest.asset;
            AddCashedPrefab(path, prefab);
            CreateSpineCharacterInstance(prefab);
        }
        else
        {
            Debug.LogWarning("Couldn't load character from resources. Add it to the resources. Character ID: " + CharacterVisualInfo.GetCharacterResourcesName(characterID) + ". Character should exist in Resources/CharactersCanvas/");
            Debug.Log("Loading character 0 instead");
            // When the asset is missing, the load is retried with character 0.
            LoadCharacter(0);
        }
    }

    void CreateSpineCharacterInstance(GameObject prefab)
    {
        var instance = Instantiate(prefab, parent);
        spineCharacter = instance.GetComponent<SkeletonGraphic>();

        // Flushes every action queued through CallAction with the new instance, then clears the
        // queue so the actions never run twice.
        spineCharacterActions(spineCharacter);
        spineCharacterActions = (a) => { };

        characterRequest = null;
        loadCoroutine = null;
        loadingAnimationObject.SetActive(false);
    }

    void AddCashedPrefab(string path, GameObject prefab)
    {
        if (!cachedPrefabs.ContainsKey(path))
        {
            cachedPrefabs[path] = prefab;

            var prefabSkeleton = prefab.GetComponent<SkeletonGraphic>();
            // Reads the textures from the first material of the first atlas asset only.
            var mat = prefabSkeleton.SkeletonDataAsset.atlasAssets[0].materials[0];
            cachedMainTex[loadedCharacterID] = mat.GetTexture("_MainTex");
            cachedMasks[loadedCharacterID] = mat.GetTexture("_Mask");
        }
    }

    private int GetDistanceFromSelectedCharacter()
    {
        int unlockIndex = 0;

        if (!StoredDataHelper.IsCharacterAvailable(characterID))
        {
            unlockIndex = 50;
        }
        else
        {
            unlockIndex = StoredDataHelper.GetCharacterIndex(characterID);
        }

        int selectedCharacterIndex = StoredDataHelper.GetCharacterIndex(DeviceData.SelectedCharacter);

        // Unavailable characters use index 50. Example: selected index 2 and available index 4
        // give |2-4+1| = 1; an unavailable character gives |2-50+1| = 47, so priority 53.
        return Mathf.Abs(selectedCharacterIndex - unlockIndex + 1);
    }
}
