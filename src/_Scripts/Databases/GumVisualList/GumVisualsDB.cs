/*
 * Asset of gum visual entries found by linear search on GumID; the first match is returned, or
 * null if there is none.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GumVisualsDB : ScriptableObject
{
	[SerializeField]
	private List<GumVisualInfo> gumVisualInfos;

	public List<GumVisualInfo> GumVisualInfos
	{
		get
		{
			return gumVisualInfos;
		}
	}

	public GumVisualInfo GetInfoByGumID(int gumID)
	{
		return gumVisualInfos.Where(x => x.GumID == gumID).FirstOrDefault();
	}
}
