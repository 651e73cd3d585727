/*
 * Exposes a stat's image and its outline object, both set in the inspector, as read-only
 * properties.
 */
using UnityEngine;
using UnityEngine.UI;

public class GumStatUI : MonoBehaviour
{
	[SerializeField]
	private Image statImage;
	[SerializeField]
	private GameObject outline;

	public GameObject Outline { get { return outline; } }
	public Image StatImage { get { return statImage; } }
}
