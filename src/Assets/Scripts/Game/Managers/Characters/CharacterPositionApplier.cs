/*
 * Offsets this object from the position it had at Awake by the selected character's offset from
 * the visuals database. It reapplies the offset whenever DeviceData reports a new selection while
 * the component is enabled. UI objects move their RectTransform anchoredPosition, and other
 * objects move their localPosition.
 */
using UnityEngine;

/// <summary>
/// Adjusts RectTransform's anchored position based on the characters data.
/// </summary>
public class CharacterPositionApplier : MonoBehaviour
{
    [SerializeField] private bool isUI = false;
    /// <summary>
    /// Captured once in Awake, so each offset is added to the starting position instead of piling
    /// up across selections.
    /// </summary>
    Vector3 defaultPosition;
    private void Awake()
    {
        if (isUI)
            defaultPosition = GetComponent<RectTransform>().anchoredPosition;
        else defaultPosition = transform.localPosition;
    }

    private void OnEnable()
    {
        // Applied at once on enable so the position is right even if no selection event fires
        // afterwards.
        OnCharacterSelected(DeviceData.SelectedCharacter);

        DeviceData.OnCharacterSelected += OnCharacterSelected;
    }

    private void OnDisable()
    {
        DeviceData.OnCharacterSelected -= OnCharacterSelected;
    }

    private void OnCharacterSelected(int characterID)
    {
        if (isUI)
            GetComponent<RectTransform>().anchoredPosition = (Vector2)defaultPosition + DBs.CharacterVisualsDB.CharacterVisualInfos[characterID].CharacterOfferOffset;
        else
        {
            // In easter-egg mode, non-UI objects ignore the character table and rise a fixed 150
            // units; for example, a start of (0,-200,0) becomes (0,-50,0).
            if (DeviceData.IsEasterEgg)
            {
                Vector3 position = new Vector3(0, 150, 0);
                transform.localPosition = defaultPosition + position;
            }
            else
                transform.localPosition = defaultPosition + DBs.CharacterVisualsDB.CharacterVisualInfos[characterID].CharacterOffset;
        }
    }

    public void Apply(int characterID)
    {
        OnCharacterSelected(characterID);
    }
}
