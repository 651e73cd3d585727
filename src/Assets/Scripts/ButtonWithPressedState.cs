/*
 * Extends the UI Button so that, alongside normal button handling, pointer down and pointer up are
 * forwarded as press and release to an IButtonStateListener fetched from the same object in Awake.
 */
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonWithPressedState : Button
{
	private IButtonStateListener listener;

	protected override void Awake()
	{
		base.Awake();
		listener = GetComponent<IButtonStateListener>();
	}

	public override void OnPointerDown(PointerEventData eventData)
	{
		base.OnPointerDown(eventData);

		if (listener != null)
		{
			listener.OnPress();
		}
	}

	public override void OnPointerUp(PointerEventData eventData)
	{
		base.OnPointerUp(eventData);

		if (listener != null)
		{
			listener.OnRelease();
		}
	}
}
