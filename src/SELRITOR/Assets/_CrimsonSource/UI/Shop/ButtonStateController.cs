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
        set { SetState(value ? ButtonState.Interactable : ButtonState.NotInteractable); }
    }

    private void SetState(ButtonState state)
    {
        bool interactable = state == ButtonState.Interactable;
        button.interactable = interactable;

        Color color = interactable ? Color.white : DBs.OtherShopSettingsDB.DisabledButtonObjectsColor;
        foreach (Image image in objectsToTint)
        {
            image.color = color;
        }
    }
}
