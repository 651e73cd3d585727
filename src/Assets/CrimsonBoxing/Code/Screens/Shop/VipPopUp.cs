/*
 * Shows the VIP offer with the coin amount granted by the VIP pack, starts its purchase, and tells
 * the shop manager when the popup closes.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;

public class VipPopUp : MonoBehaviour
{
    [SerializeField]
    ShopSceneManager shopSceneManager;

    [SerializeField]
    TextMeshProUGUI coinAmountText;
    string coinsAmountFormat = "GET <color=white>{0}</color> COINS!";

    public void Show()
    {
        gameObject.SetActive(true);        

        coinAmountText.text = string.Format(coinsAmountFormat, InAppGranter.GetCoinsInCoinsPack(InAppProduct.Vip));
    }

    public void Hide()
    {
        gameObject.SetActive(false);

        // The manager reference is optional, so the popup also works outside the shop scene.
        if (shopSceneManager != null)
        {
            shopSceneManager.OnVipPopupClosed();
        }
    }

    public void OnButtonClose()
    {
        Hide();
    }

    public void OnButtonBuyVIP()
    {
        InAppManager.Instance.BuyProduct(InAppProduct.Vip);
        Debug.Log("OnButtonBuyVIP");
    }
}
