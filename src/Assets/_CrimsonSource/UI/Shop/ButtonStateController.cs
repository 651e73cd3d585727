using UnityEngine;
using UnityEngine.UI;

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
