using TMPro;
using UnityEngine;
using Spine.Unity;
using Spine;

/// <summary>
/// Class for handling a character in the shop.
/// </summary>
public class ShopCharacter : MonoBehaviour
{
    #region Private Fields Exposed In Editor

    // Movie clip of the character. Playing only when the character is selected.
    [SerializeField]
    private SkeletonGraphic spineCharacter;
    [SerializeField]
    private Transform characterParent;
    [SerializeField]
    private Transform characterHeight;
    [SerializeField]
    private GameObject locked;
    [SerializeField]
    private GameObject selected;
    [SerializeField]
    private GameObject notSelected;
    [SerializeField]
    private ButtonStateController buttonStateControllner;
    [SerializeField]
    private TextMeshProUGUI priceText;

    [SerializeField] private int characterID;
    [SerializeField] private ShopSpineCharacter spineCharacterModel;

    [SerializeField] private Vector3 originalCharacterHeightPosition;

#endregion

    #region Private Members

    /// <summary>
    /// Is the world of this character unlocked or not?
    /// </summary>
    private bool isWorldUnlocked;

    /// <summary>
    /// Is this character bought or not?
    /// </summary>
    private bool isBought;

    /// <summary>
    /// Is this character selected or not?
    /// </summary>
    private bool isSelected;

    bool loadCharacterOnEnable;

    #endregion

    /// <summary>
    /// Sets the information of the characters.
    /// </summary>
    public void SetCharacter(int characterID)
    {
        this.characterID = characterID;
        originalCharacterHeightPosition = characterHeight.localPosition;
    }

    public void Init()
    {
        spineCharacterModel.Load(characterID, characterParent);
        spineCharacterModel.CallAction(InitCharacter);
    }

    public void UnloadCharacter()
    {
        spineCharacterModel.Unload();
    }

    public int GetCharacterID()
    {
        return characterID;
    }

    /// <summary>
    /// Updates the character depending of is the world unlocked or not.
    /// </summary>
    /// <param name="isWorldUnlocked"> Is the world unlocked or not. </param>
    public void SetIsWorldUnlocked(bool isWorldUnlocked)
    {
        this.isWorldUnlocked = isWorldUnlocked;
    }

    /// <summary>
    /// Updates the character depending of is the character bought or not.
    /// </summary>
    /// <param name="isBought"> Is the character is bought or not. </param>
    public void SetBought(bool isBought)
    {
        this.isBought = isBought;
        SetBuyButton();
        if (isBought)
        {
            spineCharacterModel.CallAction(SetBoughtColor);
        }
        else
        {
            spineCharacterModel.CallAction(SetNotBoughtColor);
        }
    }

    /// <summary>
    /// Updates the character depending of is the character selected or not.
    /// </summary>
    /// <param name="isSelected"> Is the character is selected or not. </param>
    public void SetSelected(bool isSelected, bool isWorldUnlocked)
    {
        this.isSelected = isSelected;

        if (selected != null && notSelected != null)
        {
            selected.SetActive(isSelected && !DeviceData.IsRandomCharacter);
            notSelected.SetActive(!isSelected);
            if (!isWorldUnlocked)
            {
                selected.SetActive(false);
                notSelected.SetActive(false);
            }
        }

        if (isSelected && isBought)
        {
            spineCharacterModel.CallAction(RunIdleAnim);
        }
        else
        {
            spineCharacterModel.CallAction(Freeze);
        }
        SetBuyButton();
    }

    /// <summary>
    /// Updates buy button of the character.
    /// </summary>
    private void SetBuyButton()
    {
        if (locked != null)
        {
            if (!isBought && isWorldUnlocked)
            {
                locked.SetActive(true);
                int characterPrice = StoredDataHelper.GetCharacterPriceByCharacterID(characterID);
                priceText.text = characterPrice.ToString();
                buttonStateControllner.Interactable = StoredData.CloudData.Coins >= characterPrice;
            }
            else
            {
                locked.SetActive(false);
            }
        }
    }

    private void InitCharacter(SkeletonGraphic spineCharacter)
    {
        spineCharacter.Initialize(false);
        spineCharacter.gameObject.transform.localScale = Vector3.one * 0.0104f;
        characterHeight.localPosition = originalCharacterHeightPosition + (Vector3)DBs.CharacterVisualsDB.CharacterVisualInfos[characterID].CharacterShopOffset;
    }

    /// <summary>
    /// Colors the bought characters.
    /// </summary>
    private void SetBoughtColor(SkeletonGraphic spineCharacter)
    {
        spineCharacter.color = DBs.OtherShopSettingsDB.BoughtCharacterColor;
        spineCharacter.material = DBs.OtherShopSettingsDB.BoughtCharacterMaterial;
    }

    /// <summary>
    /// Colors the characters that are not bought.
    /// </summary>
    private void SetNotBoughtColor(SkeletonGraphic spineCharacter)
    {
        spineCharacter.color = DBs.OtherShopSettingsDB.NotBoughtCharacterColor;
        spineCharacter.material = DBs.OtherShopSettingsDB.NotBoughtCharacterMaterial;
    }

    /// <summary>
    /// Play animation "idle" on loop.
    /// </summary>
    private void RunIdleAnim(SkeletonGraphic spineCharacter)
    {
        spineCharacter.AnimationState.SetAnimation(0, "idle_menu", true);
        spineCharacter.AnimationState.TimeScale = 1;
    }

    /// <summary>
    /// Freeze the character in idle animation.
    /// </summary>
    private void Freeze(SkeletonGraphic spineCharacter)
    {
        TrackEntry trackEntry = spineCharacter.AnimationState.SetAnimation(0, "idle_menu", false);
        trackEntry.MixTime = 1f;
        spineCharacter.AnimationState.TimeScale = 0;
    }
}
