/*
 * Asset exposing two inspector-set limits, for character and gum icon counts, as read-only
 * properties.
 */
using UnityEngine;
using UnityEngine.UI;

public class CommonSettingsDB : ScriptableObject
{
	[SerializeField]
	private int MaxCharIconsAvailable_p;

	[SerializeField]
	private int MaxGumIconsAvailable_p;

	public int MaxCharIconsAvailable
	{
		get
		{
			return MaxCharIconsAvailable_p;
		}
	}

	public int MaxGumIconsAvailable
	{
		get
		{
			return MaxGumIconsAvailable_p;
		}
	}
}
