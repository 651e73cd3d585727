using UnityEngine;
using UnityEngine.UI;

// A shop button that can be made not interactable: its objects are then tinted with OtherShopSettingsDB.DisabledButtonObjectsColor.
public class ButtonStateController : MonoBehaviour
{
    public enum ButtonState
    {
        Interactable,
        NotInteractable
    }

    [SerializeField] private Button button = null;
    [SerializeField] private Image[] objectsToTint = new Image[0];

    public bool Interactable
    {
        set
        {
            button.interactable = value;

            Color color = value ? Color.white : DBs.OtherShopSettingsDB.DisabledButtonObjectsColor;
            foreach (Image image in objectsToTint)
            {
                image.color = color;
            }
        }
    }
}
