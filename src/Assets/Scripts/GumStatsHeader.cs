/*
 * Styles a gum's stats header: the props sprite comes from the visuals of the gum's world, and the
 * two images are tinted with the gum's R and G header colors.
 */
using UnityEngine;
using UnityEngine.UI;

public class GumStatsHeader : MonoBehaviour
{
	[SerializeField]
	private Image image;
	[SerializeField]
	private Image props;

	public void Refresh(int gumID)
	{
		int worldID = StoredDataHelper.GetGumWorldID(gumID);
		SetSprite(DBs.WorldVisualsDB.GetVisualByWorldID(worldID).GumStatsHeader);
		SetColors(DBs.GumVisualsDB.GetInfoByGumID(gumID));
	}

	private void SetSprite(Sprite sprite)
	{
		props.sprite = sprite;
	}

	private void SetColors(GumVisualInfo gumVisualInfo)
	{
		image.color = gumVisualInfo.StatsHeaderRColor;
		props.color = gumVisualInfo.StatsHeaderGColor;
	}
}
