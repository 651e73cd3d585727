using SA.Common.Animation;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the offered character in a locked, frozen pose inside a popup. The like button disables
/// both buttons and reports back to the manager. When the manager calls OnFacebookPageVisited, the
/// popup shrinks away and an unlock animation plays, and the offer closes once that animation ends.
/// </summary>
public class LikeMeOfferVisual : OfferVisual
{
    [SerializeField]
    private Button likeButton;
    [SerializeField]
    private Button closeFade;
    [SerializeField]
    private Transform characterParent;
    [SerializeField]
    private CharacterUnlockAnim characterUnlockAnimPrefab;
    [SerializeField]
    private CharacterPositionApplier characterPositionApplier;
    [SerializeField]
    private Transform popup;

    private int characterID;
    private SkeletonGraphic spineCharacter;
    private System.Action onLikeMeButtonClickedCallback;

    public void Init(System.Action onLikeMeButtonClickedCallback, int characterID)
    {
        this.characterID = characterID;
        this.onLikeMeButtonClickedCallback = onLikeMeButtonClickedCallback;
        // Destroys any character left from an earlier Init, so a second Init replaces the
        // character instead of stacking another on top.
        ClearCharacter();
        SpawnCharacter(characterID);
        characterPositionApplier.Apply(characterID);
        likeButton.interactable = true;
        closeFade.interactable = true;
        SelbeDor.Offers.LikeMe.Displayed.LogEvent();
    }

    private void ClearCharacter()
    {
        if (spineCharacter != null)
        {
            Destroy(spineCharacter.gameObject);
        }
    }

    private void SpawnCharacter(int characterID)
    {
        // The prefab path is built from the character's resource name under the CharactersCanvas
        // folder.
        string loadPath = "CharactersCanvas/Character" + CharacterVisualInfo.GetCharacterResourcesName(characterID);

        GameObject objectToSpawn = null;

        try
        {
            // Resources.Load returns null for a missing prefab and Instantiate then throws, so the
            // catch branch runs and spawns the fallback character.
            objectToSpawn = Instantiate(Resources.Load<GameObject>(loadPath), characterParent);
        }
        catch
        {
            Debug.LogError("Couldn't load character from resources. Add it to the resources. Character ID: " + characterID + " path: Resources/" + loadPath);
            Debug.Log("Loading character 0 instead");
            objectToSpawn = Instantiate(Resources.Load<GameObject>("CharactersCanvas/CharacterBoxer"), characterParent);
        }

        SetupCharacter(objectToSpawn, characterID);
    }

    private void SetupCharacter(GameObject go, int characterID)
    {
        spineCharacter = go.GetComponent<SkeletonGraphic>();
        // Shrinks the spawned canvas character to 0.005 of its prefab scale so it fits the popup.
        spineCharacter.gameObject.transform.localScale = Vector3.one * 0.005f;

        // Uses the shop's not-bought material and colour, so the character looks locked until the
        // unlock animation plays.
        spineCharacter.material = DBs.OtherShopSettingsDB.NotBoughtCharacterMaterial;
        spineCharacter.color = DBs.OtherShopSettingsDB.NotBoughtCharacterColor;

        Spine.TrackEntry menuAnimation = spineCharacter.AnimationState.SetAnimation(0, "idle_menu", true);
        // A time scale of 0 holds the looping idle_menu animation on its first pose.
        menuAnimation.TimeScale = 0;
    }

    public void OnLikeMeButtonClicked()
    {
        // Both buttons are disabled before the callback runs, so the grant and the delayed close
        // can't be triggered twice during the one-second wait.
        likeButton.interactable = false;
        closeFade.interactable = false;
        onLikeMeButtonClickedCallback.Invoke();
        SelbeDor.Offers.LikeMe.Collected.LogEvent();
    }

    public void OnFacebookPageVisited()
    {
        SelbeDor.Offers.CharacterDiscount.Collected.LogEvent();
        // The popup shrinks to zero over 0.5 s while the unlock animation is spawned under this
        // object; the offer closes only when that animation calls back.
        SA_iTween.ScaleTo(popup.gameObject, Vector3.zero, 0.5f);
        CharacterUnlockAnim anim = Instantiate(characterUnlockAnimPrefab, transform);
        anim.Show(characterID, () => CloseAfterAnimation(), false);
    }

    private void CloseAfterAnimation()
    {
        onCloseOfferAction.Invoke();
    }

    public void OnCloseButtonClicked()
    {
        onCloseOfferAction.Invoke();
        SelbeDor.Offers.LikeMe.Skipped.LogEvent();
    }
}
