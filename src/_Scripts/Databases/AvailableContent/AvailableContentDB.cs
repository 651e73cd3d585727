/*
 * Asset listing world IDs as available or coming soon, and finding the world before a given one in
 * the available order.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AvailableContentDB : ScriptableObject
{
	[SerializeField]
	private List<WorldVisualInfo.Worlds> availableWorlds;
	[SerializeField]
	private List<WorldVisualInfo.Worlds> comingSoonWorlds;

	public List<int> AvailableWorlds
	{
		get
		{
			// Builds a new int list on every access, so callers can change it without touching the
			// asset.
			return (from x in availableWorlds
			select (int)x).ToList();
		}
	}

	public List<int> ComingSoonWorlds
	{
		get
		{
			return (from x in comingSoonWorlds
			select (int)x).ToList();
		}
	}

	public int GetPreviousWorld(int worldID)
	{
		List<int> availableWorlds = AvailableWorlds;
		// With the list [0, 2, 5], ID 5 gives index 2 and returns 2. An ID not in the list gives
		// IndexOf -1, and index -2 throws.
		int worldIndex = availableWorlds.IndexOf(worldID);
		if (worldIndex == 0)
		{
			Debug.LogError("This is the first world, cannot return previous world.");
			return availableWorlds[0];
		}
		return availableWorlds[worldIndex - 1];
	}
}
