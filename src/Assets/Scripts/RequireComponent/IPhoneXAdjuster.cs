/*
 * On the platform flagged IsIPhoneX, lowers the target panel's top anchor once at start by a fixed
 * fraction of its parent's height.
 */
using UnityEngine;
using UnityEngine.UI;

public class IPhoneXAdjuster : MonoBehaviour
{
	[SerializeField]
	private CanvasScaler parentCanvasScaler;
	[SerializeField]
	private RectTransform targetPanel;

	private const float adjustValue = -0.0394f;

	void Start()
	{
		if(PlatformRecognition.IsIPhoneX)
		{
			Adjust();
		}
	}

	private void Adjust()
	{
		targetPanel.anchorMax += new Vector2(0f, adjustValue);
	}
}
