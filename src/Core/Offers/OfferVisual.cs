/*
 * Base for offer popups: InitBase stores the close callback that derived visuals invoke when the
 * offer should end.
 */
using UnityEngine;

public class OfferVisual : MonoBehaviour
{
    protected System.Action onCloseOfferAction;

    public void InitBase(System.Action onCloseOfferAction)
    {
        this.onCloseOfferAction = onCloseOfferAction;
    }
}
