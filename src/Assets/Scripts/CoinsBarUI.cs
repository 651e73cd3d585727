/*
 * Shows the player's coin balance, refreshing on enable and on each balance-change event while
 * enabled, and can play a bump animation on the coin icon.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using TMPro;

public class CoinsBarUI : MonoBehaviour
{
	[SerializeField]
	private TextMeshProUGUI coinsText;
	[SerializeField]
	private Animator coinAnim;
	[SerializeField]
	private HorizontalLayoutGroup layout;

	private void Update()
	{
	}

	private void OnEnable()
	{
		Refresh(StoredData.CloudData.Coins);

		PlayerDataFacade.OnCoinBalanceChanged += Refresh;
	}

	private void OnDisable()
	{
		PlayerDataFacade.OnCoinBalanceChanged -= Refresh;
	}

	public void Refresh(int coins)
	{
		coinsText.text = coins.ToString();
		StartCoroutine(RefreshLayoutSize());
	}

	private IEnumerator RefreshLayoutSize()
	{
		// Changing the spacing marks the layout dirty, and restoring it at end of frame makes the
		// row re-measure the new text width.
		layout.spacing = 1;
		yield return new WaitForEndOfFrame();
		layout.spacing = 0;
	}

	public void BumpCoin()
	{
		if(coinAnim != null)
		{
			coinAnim.Play("Bump", 0, 0);
		}
	}
}
