/*
 * Drives three "new" badges, one each for gums, characters and worlds. Each badge compares how
 * many items are currently available with how many device data records as seen, stored as
 * dash-separated ID strings. The check runs on enable and whenever coins, experience, a character
 * purchase or a gum purchase changes. Refresh first corrects seen records that are out of step,
 * then shows each badge whose seen count is smaller than its available count.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class NewContentIndicator : MonoBehaviour
{
	[SerializeField] private GameObject newGumIndicator;
	[SerializeField] private GameObject newCharacterIndicator;
	[SerializeField] private GameObject newWorldIndicator;

	private void OnEnable()
	{
		Refresh();

		PlayerDataFacade.OnCoinBalanceChanged += OnCoinsBalanceChanged;
		PlayerDataFacade.OnExpAmountChanged += OnExpValueChanged;
		StoredDataHelper.OnCharacterBought += OnCharacterBought;
		StoredDataHelper.OnGumBought += OnGumBought;
	}

	private void OnDisable()
	{
		PlayerDataFacade.OnCoinBalanceChanged -= OnCoinsBalanceChanged;
		PlayerDataFacade.OnExpAmountChanged -= OnExpValueChanged;
		StoredDataHelper.OnCharacterBought -= OnCharacterBought;
		StoredDataHelper.OnGumBought -= OnGumBought;
	}

	private void OnCoinsBalanceChanged(int coins)
	{
		Refresh();
	}

	private void OnExpValueChanged(int exp)
	{
		Refresh();
	}

	private void OnCharacterBought(int character)
	{
		Refresh();
	}

	private void OnGumBought(int gum)
	{
		Refresh();
	}

	public void Refresh()
	{
		var currentlyAvailableCharacters = StoredDataHelper.GetAvailableToBuyCharacters();
		// If fewer characters are available than were seen, the seen record is reset to the
		// current list. For example, with 3 seen, buying one leaves 2 available, and the record
		// drops to 2. A later new character then still shows the badge.
		if(currentlyAvailableCharacters.Count < GetList(DeviceData.AvailableCharactersSeen).Count)
		{
			DeviceData.AvailableCharactersSeen = currentlyAvailableCharacters.ToString("-");
		}
		var currentlyAvailableGums = StoredDataHelper.GetAvailableToBuyGums();
		if (currentlyAvailableGums.Count < GetList(DeviceData.AvailableGumsSeen).Count)
		{
			DeviceData.AvailableGumsSeen = currentlyAvailableGums.ToString("-");
		}

		// When nothing has been recorded yet, the worlds already unlocked count as seen, so the
		// world badge does not appear on first run.
		if (GetList(DeviceData.WorldsSeenInIndicator).Count == 0)
		{
			DeviceData.WorldsSeenInIndicator = StoredDataHelper.GetUnlockedWorldsList().ToString("-");
		}

		newGumIndicator.SetActive(IsNewGumAvailable());
		newCharacterIndicator.SetActive(IsNewCharacterAvailable());
		newWorldIndicator.SetActive(IsNewWorldAvailable());
	}

	private bool IsNewGumAvailable()
	{
		var gums = StoredDataHelper.GetAvailableToBuyGums();
		var gumsSeen = GetList(DeviceData.AvailableGumsSeen);
		// Only counts are compared, not the IDs themselves.
		return gumsSeen.Count < gums.Count;
	}

	private bool IsNewCharacterAvailable()
	{
		var characters = StoredDataHelper.GetAvailableToBuyCharacters();
		var charactersSeen = GetList(DeviceData.AvailableCharactersSeen);
		return charactersSeen.Count < characters.Count;
	}

	private bool IsNewWorldAvailable()
	{
		var worlds = StoredDataHelper.GetUnlockedWorldsList();
		var worldsSeen = GetList(DeviceData.WorldsSeenInIndicator);
		return worldsSeen.Count < worlds.Count;
	}

	private List<int> GetList(string data)
	{
		// Null or empty text gives an empty list, so a missing record counts as zero seen.
		if (!string.IsNullOrEmpty(data))
		{
			return data.Split<int>('-');
		}
		else
		{
			return new List<int>();
		}
	}
}
