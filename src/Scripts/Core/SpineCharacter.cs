/*
 * Loads one Spine character prefab as a child, tints its own material with the selected gum
 * colour, and drives its animations and sounds. Init creates the sound controller, destroys any
 * existing children and loads the character currently in DeviceData. While enabled, the component
 * listens for character and gum selection, and for shop and ad events. Shop and ad events mute and
 * resume sounds. Init must run before any shop or ad event fires, because soundsController is only
 * created there. A reload happens only when the character ID or the easter-egg flag changes, and
 * it always re-applies the gum colour to the new material.
 */
using JalvoVio;
using Spine;
using Spine.Unity;
using UnityEngine;

public class SpineCharacter : MonoBehaviour, CharacterIDProvider
{
    CharacterSounds soundsController;
    
    CharacterAnimations current = CharacterAnimations.Fail;

    SkeletonAnimation skeletonAnim;

    /// <summary>
    /// -1 means nothing is loaded yet, so the first OnCharacterSelected with any real ID differs
    /// and triggers a load; GetCharacterID returns -1 until then.
    /// </summary>
    int currentCharacterID = -1;

    bool wasEasterEgg = false;

    Material characterMaterial;

    /// <summary>
    /// Easter-egg flag seen at the last selection; a change reloads the character even when the ID
    /// stays the same.
    /// </summary>
    bool isEasterEgg = false;

    void OnEnable()
    {
        // Does nothing on the first enable, because the null check in OnGumSelected skips the tint
        // until a character and its material exist.
        OnGumSelected(DeviceData.SelectedGum);
        DeviceData.OnCharacterSelected += OnCharacterSelected;
        DeviceData.OnGumSelected += OnGumSelected;
        ShopSceneInitializer.OnShopSceneOpened += DisableSounds;
        ShopSceneInitializer.OnShopSceneClosed += EnableSounds;
        AdAdapter.Instance.OnAnyAdStarted += DisableSounds;
        AdAdapter.Instance.OnAnyAdEnded += EnableSounds;
    }

    void OnDisable()
    {
        DeviceData.OnCharacterSelected -= OnCharacterSelected;
        DeviceData.OnGumSelected -= OnGumSelected;
        ShopSceneInitializer.OnShopSceneOpened -= DisableSounds;
        ShopSceneInitializer.OnShopSceneClosed -= EnableSounds;
        AdAdapter.Instance.OnAnyAdStarted -= DisableSounds;
        AdAdapter.Instance.OnAnyAdEnded -= EnableSounds;
    }

    public void Init()
    {
        soundsController = new CharacterSounds(this);
        // Removes every child, including a skeleton left from an earlier Init, before the selected
        // character is loaded.
        ClearCharacters();
        OnCharacterSelected(DeviceData.SelectedCharacter);
    }

    void EnableSounds()
    {
        soundsController.Enable();
        // Resumes the munching loop that DisableSounds stopped when the shop opened or an ad
        // started.
        soundsController.PlayMunching();
    }

    void DisableSounds()
    {
        soundsController.Disable();
        soundsController.StopMunching();
    }

    void ClearCharacters()
    {
        if (transform.childCount > 0)
        {
            // Unity's Destroy is deferred to the end of the frame, so removing children while
            // enumerating the transform does not disturb the loop.
            foreach (Transform child in transform)
            {
                Destroy(child.gameObject);
            }
        }
    }

    void OnCharacterSelected(int characterID)
    {
        // Example: the same ID with the easter egg newly switched on still reloads, now as the
        // chicken prefab.
        if (characterID != currentCharacterID || isEasterEgg != DeviceData.IsEasterEgg)
        {
            UnloadCurrentCharacter();
            LoadCharacter(characterID);
            // The new prefab gets a fresh material from ReplaceMaterial, so the gum colour has to
            // be applied again.
            OnGumSelected(DeviceData.SelectedGum);
        }

        // Updated on every call, whether or not a reload happened, so the next comparison uses the
        // latest flag.
        isEasterEgg = DeviceData.IsEasterEgg;
    }

    void OnGumSelected(int gumID)
    {
        if (skeletonAnim != null && characterMaterial != null)
        {
            var meshRenderer = skeletonAnim.GetComponent<MeshRenderer>();
            var gumColor = DBs.GumVisualsDB.GetInfoByGumID(gumID).GumColor;
            // Writes the gum colour into the shader's "_R" property of the material kept by
            // ReplaceMaterial, not a shared asset.
            characterMaterial.SetColor("_R", gumColor);
        }
    }

    void UnloadCurrentCharacter()
    {
        if (skeletonAnim != null)
        {
            // skeletonAnim sits on the instantiated prefab root, so this removes the whole
            // previous character.
            Destroy(skeletonAnim.gameObject);
        }
    }

    void LoadCharacter(int characterID)
    {
        // Stored before loading, so a fallback to Guy still reports the requested ID.
        currentCharacterID = characterID;
        var characterPath = "CharactersGameplay/Character"
            + CharacterVisualInfo.GetCharacterResourcesName(characterID);

        if (DeviceData.IsEasterEgg)
        {
            // The easter egg overrides the path for every character ID.
            characterPath = "CharactersGameplay/CharacterChicken";
        }

        GameObject characterGO = null;

        // Resources.Load returns null for a missing path, and Instantiate then throws; the catch
        // swaps in the Guy prefab, which has no fallback of its own.
        try
        {
            characterGO = Instantiate(Resources.Load<GameObject>(characterPath), transform);
        }
        catch
        {
            Debug.LogError("Couldn't load character from resources. Add it to the resources. Character ID: " 
                + characterID + " path: Resources/" + characterPath);
            Debug.Log("Loading character Guy instead");
            characterGO = Instantiate(Resources.Load<GameObject>("CharactersGameplay/CharacterGuy"), transform);
        }

        skeletonAnim = characterGO.GetComponent<SkeletonAnimation>();
        // The material must be replaced before OnCharacterSelected calls OnGumSelected, which
        // tints characterMaterial.
        ReplaceMaterial(characterGO);
        StartAnimation(CharacterAnimations.IdleMenu);
    }

    /// <summary>
    /// Plays the animation on track 0, replacing whatever ran there, and starts the matching
    /// sounds; blowDuration is only read for Blow.
    /// </summary>
    public void StartAnimation(CharacterAnimations anim, float blowDuration = 0)
    {
        TrackEntry lastTrackEntry = null;

        // Resets any Blow speed-up so other animations play at normal rate.
        skeletonAnim.timeScale = 1;

        switch (anim)
        {
            case CharacterAnimations.IdleMenu:
                lastTrackEntry = skeletonAnim.AnimationState.SetAnimation(0, "idle_menu", loop: true);
                soundsController.PlayMunching();
                soundsController.OnIdleMenuStarted(lastTrackEntry);
                break;
            case CharacterAnimations.IdleGameplay:
                lastTrackEntry = skeletonAnim.AnimationState.SetAnimation(0, "idle_gameplay", loop: true);
                soundsController.OnIdleGameplayStarted(lastTrackEntry);
                // Gameplay munching goes through SoundManager with the character ID instead of the
                // sound controller.
                SoundManager.Instance.PlayMunching(currentCharacterID);
                break;
            case CharacterAnimations.Fail:
                lastTrackEntry = skeletonAnim.AnimationState.SetAnimation(0, "fail", loop: false);
                // OnFailComplete unsubscribes itself, so this handler fires once per fail
                // animation and then returns to idle_menu.
                lastTrackEntry.Complete += OnFailComplete;
                soundsController.OnFail(lastTrackEntry);
                break;
            case CharacterAnimations.Blow:
                // Playback rate is 1/blowDuration clamped to 0.5–2. Example: 0.25 gives 4, clamped
                // to 2; 1 gives 1; 4 gives 0.25, raised to 0.5. The default 0 gives infinity,
                // which clamps to 2.
                skeletonAnim.timeScale = Mathf.Clamp(1.0f / blowDuration, 0.5f, 2f);
                lastTrackEntry = skeletonAnim.AnimationState.SetAnimation(0, "blow", loop: true);
                soundsController.StopMunching();
                soundsController.OnBlow(lastTrackEntry);
                break;
            default:
                Debug.LogError("Add new animation atlas");
                break;
        }

        current = anim;
    }

    void ReplaceMaterial(GameObject spineCharacter)
    {
        // Only the first material in the returned list is kept and tinted.
        characterMaterial = SpineHelper.ChangeMaterialsToNewInstances(spineCharacter)[0];
    }

    void OnFailComplete(TrackEntry trackEntry)
    {
        trackEntry.Complete -= OnFailComplete;
        StartAnimation(CharacterAnimations.IdleMenu);
    }

    int CharacterIDProvider.GetCharacterID()
    {
        return currentCharacterID;
    }
}
