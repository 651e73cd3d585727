/*
 * A gift pop-up that shows a coin amount and needs two claim clicks. The first click claims the
 * gift, triggers the open animation and spawns flying coins; the second click closes the pop-up.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class GiftPopUp : MonoBehaviour
{
	[SerializeField]
	private FreeGift freeGift;
	[SerializeField]
	private TextMeshProUGUI coinsText;
	[SerializeField]
	private Animator openGiftAnim;
	[SerializeField]
	private Button[] claimButtons;
	[SerializeField]
	private FlyingCoinsUI flyingCoins;

	private int coinAmount;
	private bool isClaiming;

	public void Show(int coinAmount)
	{
		this.coinAmount = coinAmount;
		// This is reset on each Show, so a reopened pop-up starts at the claim step again.
		isClaiming = false;

		gameObject.SetActive(true);
		coinsText.text = string.Format("{0} <color=white>COINS</color>", coinAmount);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void OnButtonClaimClicked()
	{
		Debug.Log("OnButtonClaimGift");

		if (!isClaiming)
		{
			freeGift.OnClaimButtonClicked();
			openGiftAnim.SetTrigger("Open");
			isClaiming = true;

			flyingCoins.SpawnFlyingCoins(10, true, 1);
		}
		else
		{
			Hide();
		}
	}
}
