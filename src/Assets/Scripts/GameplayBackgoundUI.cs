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
		var spriteRenderer = bg.sprite;
		if (spriteRenderer != null)
		{
			bg.sprite = null;
			Resources.UnloadAsset(spriteRenderer.texture);
			spriteRenderer = null;
		}

		bg.sprite = DBs.WorldVisualsDB.GetVisualByWorldID(worldID).GameBG;
	}
}
