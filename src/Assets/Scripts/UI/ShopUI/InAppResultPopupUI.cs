/*
 * Popup that shows the result of a purchase. It switches between the success and failure object
 * groups and writes a message into infoText. Closing destroys the whole GameObject, so each
 * instance is used once.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using TMPro;
using System.Collections.Generic;

public class InAppResultPopupUI : MonoBehaviour
{
	[SerializeField]
	private TextMeshProUGUI infoText;

    [SerializeField]
    private List<GameObject> successObjects;
    [SerializeField]
    private List<GameObject> failureObjects;

    public void ShowSuccessPopup(string productName)
	{
        successObjects.SetActive(true);
        failureObjects.SetActive(false);

        // Example: "Gem Pack" gives "You have bought\nGem Pack\n\n" followed by white "THANK
        // YOU!". The color tag is TextMeshPro rich text.
        infoText.text = string.Format(
            "You have bought\n" +
            "{0}\n\n" +
		@"<color=white>THANK YOU!</color>", productName);
	}

	public void ShowFailurePopup(PurchaseFailureReason failureReason)
	{
        successObjects.SetActive(false);
        failureObjects.SetActive(true);

        switch (failureReason)
        {
            case PurchaseFailureReason.ExistingPurchasePending:
                infoText.text = string.Format("Another purchase is processing.");
                break;
            case PurchaseFailureReason.ProductUnavailable:
                infoText.text = string.Format("This product is unavailable right now.");
                break;
            case PurchaseFailureReason.SignatureInvalid:
                infoText.text = string.Format("Something went wrong. Sorry.");
                break;
            // Cancelling by the user shows no message: the popup is destroyed right after the
            // failure objects were turned on.
            case PurchaseFailureReason.UserCancelled:
                ClosePopup();
                break;
            case PurchaseFailureReason.PurchasingUnavailable:
                infoText.text = string.Format("Please check your Internet connection and try again.");
                break;
            case PurchaseFailureReason.DuplicateTransaction:
                infoText.text = string.Format("You have already purchased this.");
                break;
            case PurchaseFailureReason.PaymentDeclined:
                infoText.text = string.Format("Something went wrong. Sorry.");
                break;
            case PurchaseFailureReason.Unknown:
                infoText.text = string.Format("Something went wrong. Sorry.");
                break;
            // SignatureInvalid, PaymentDeclined, Unknown and any unlisted reason all share the
            // generic apology text.
            default:
                infoText.text = string.Format("Something went wrong. Sorry.");
                break;
        }


    }

    public void OnCloseButtonClicked()
    {
        ClosePopup();
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, and a new popup is needed for the next result.
    /// </summary>
    private void ClosePopup()
    {
        Destroy(gameObject);
    }
}
