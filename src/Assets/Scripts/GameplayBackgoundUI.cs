/*
 * Keeps the gameplay background sprite matched to the selected world, setting it on enable and on
 * each world-selection event while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameplayBackgoundUI : MonoBehaviour
{
	[SerializeField]
	private SpriteRenderer bg;
	private Sprite oldSprite;

	void OnEnable()
	{
		OnWorldSelectionChanged(DeviceData.SelectedWorld);

		DeviceData.OnWorldSelected += OnWorldSelectionChanged;
	}

	void OnDisable()
	{
		DeviceData.OnWorldSelected -= OnWorldSelectionChanged;
	}

	private void OnWorldSelectionChanged(int worldID)
	{
		var previousSprite = bg.sprite;
		if (previousSprite != null)
		{
			// The old sprite is detached before its texture is unloaded, and then the new world's
			// background sprite replaces it.
			bg.sprite = null;
			Resources.UnloadAsset(previousSprite.texture);
			previousSprite = null;
		}

		bg.sprite = DBs.WorldVisualsDB.GetVisualByWorldID(worldID).GameBG;
	}
}
