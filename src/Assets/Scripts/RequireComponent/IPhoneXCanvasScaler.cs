/*
 * At start on the IsIPhoneX platform, sets the sibling CanvasScaler's width/height match to the
 * configured value, which defaults to 0.75.
 */
using UnityEngine;
using UnityEngine.UI;

public class IPhoneXCanvasScaler : MonoBehaviour
{
	[SerializeField]
	private float matchWidthOrHeightValue = 0.75f;

	// Use this for initialization
	void Start ()
	{
		if (PlatformRecognition.IsIPhoneX)
		{
			GetComponent<CanvasScaler>().matchWidthOrHeight = matchWidthOrHeightValue;
		}
	}
}
