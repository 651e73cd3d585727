/*
 * Popup that shows a character's old and discounted prices next to a frozen preview styled as not
 * bought. The buy button forwards to the manager's callback. After the reward, the close
 * background is disabled, the popup shrinks to zero over 0.5 s and an unlock animation is spawned.
 * When that animation finishes, it closes the offer through CloseAfterAnimation. Init resets the
 * close button and popup scale and replaces any previous preview, so a reused instance starts
 * fresh. Each Init logs a Displayed event.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using SA.Common.Animation;
using static SelbeDor.Offers;

public class CharacterDiscountOfferVisual : OfferVisual
{
    [SerializeField]
    Button closeFade;

    [SerializeField]
    TextMeshProUGUI priceText;

    [SerializeField]
    TextMeshProUGUI oldPriceText;

    [SerializeField]
    Transform characterParent;

    [SerializeField]
    CharacterUnlockAnim characterUnlockAnimPrefab;

    [SerializeField]
    CharacterPositionApplier characterPositionApplier;

    [SerializeField]
    Transform popup;

    Spine.Unity.SkeletonGraphic spineCharacter;

    System.Action onBuyDiscountedCharacterButtonClickedCallback;

    int characterID;

    public void Init(int characterID, int oldPrice, int newPrice, System.Action onBuyDiscountedCharacterButtonClickedCallback)
    {
        this.characterID = characterID;
        this.onBuyDiscountedCharacterButtonClickedCallback = onBuyDiscountedCharacterButtonClickedCallback;

        // Undoes what OnRewardedVideoFullyWatched changes, in case this instance is shown again.
        closeFade.interactable = true;
        popup.localScale = Vector3.one;

        oldPriceText.text = oldPrice.ToString();
        priceText.text = newPrice.ToString();

        ClearCharacter();
        SpawnCharacter(characterID);
        characterPositionApplier.Apply(characterID);

        CharacterDiscount.Displayed.LogEvent();
    }

    void ClearCharacter()
    {
        if(spineCharacter != null)
        {
            Destroy(spineCharacter.gameObject);
        }
    }

    void SpawnCharacter(int characterID)
    {
        var characterPath = "CharactersCanvas/Character" + CharacterVisualInfo.GetCharacterResourcesName(characterID);

        GameObject characterGO = null;

        // A missing canvas prefab makes Instantiate throw, and the Boxer prefab is used instead.
        try
        {
            characterGO = Instantiate(Resources.Load<GameObject>(characterPath), characterParent);
        }
        catch
        {
            Debug.LogError("Couldn't load character from resources. Add it to the resources. Character ID: " + characterID + " path: Resources/" + characterPath);
            Debug.Log("Loading character 0 instead");
            characterGO = Instantiate(Resources.Load<GameObject>("CharactersCanvas/CharacterBoxer"), characterParent);
        }

        SetupCharacter(characterGO, characterID);
    }

    void SetupCharacter(GameObject go, int characterID)
    {
        spineCharacter = go.GetComponent<Spine.Unity.SkeletonGraphic>();
        // Canvas prefabs are scaled down to 0.005 to fit the popup.
        spineCharacter.gameObject.transform.localScale = Vector3.one * 0.005f;
        // Uses the shop's not-bought material and colour so the character looks locked.
        spineCharacter.material = DBs.OtherShopSettingsDB.NotBoughtCharacterMaterial;
        spineCharacter.color = DBs.OtherShopSettingsDB.NotBoughtCharacterColor;
        var trackEntry = spineCharacter.AnimationState.SetAnimation(0, "idle_menu", true);
        // Time scale 0 freezes idle_menu on its first frame.
        trackEntry.TimeScale = 0;
    }

    public void OnBuyDiscountedCharacterButtonClicked()
    {
       onBuyDiscountedCharacterButtonClickedCallback();
    }

    public void OnRewardedVideoFullyWatched()
    {
        CharacterDiscount.Collected.LogEvent();
        // Stops the player from dismissing the popup while the unlock animation runs.
        closeFade.interactable = false;
        SA_iTween.ScaleTo(popup.gameObject, Vector3.zero, 0.5f);

        // Parented to this visual, so it is destroyed along with the offer.
        var characterUnlockAnimGO = Instantiate(characterUnlockAnimPrefab, transform);
        characterUnlockAnimGO.Show(characterID, CloseAfterAnimation, false);
    }

    void CloseAfterAnimation()
    {
        onCloseOfferAction();
    }

    public void OnCloseButtonClicked()
    {
        onCloseOfferAction();
        CharacterDiscount.Skipped.LogEvent();
    }
}
