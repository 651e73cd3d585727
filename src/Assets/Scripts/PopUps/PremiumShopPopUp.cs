/*
 * Opens and closes the premium shop panel; closing also notifies the shop scene manager when one
 * is assigned.
 */
using UnityEngine;

public class PremiumShopPopUp : MonoBehaviour
{
	[SerializeField]
	private StartSceneManager startSceneManager;
	[SerializeField]
	private ShopSceneManager shopSceneManager;

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
		if (shopSceneManager != null)
		{
			shopSceneManager.OnPremiumStoreClosed();
		}
	}

	public void OnButtonClose()
	{
		Hide();
	}
}
