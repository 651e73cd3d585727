/*
 * Connects a pressed-state button to the gameplay listener, turning press and release of the blow
 * button into its two calls.
 */
using UnityEngine;

public class GameBlowButtonListener : MonoBehaviour, IButtonStateListener
{
	[SerializeField]
	private GameplayButtonsListener gameplayButtonsListener;

	void IButtonStateListener.OnPress()
	{
		gameplayButtonsListener.OnBlowButtonPressed();
	}

	void IButtonStateListener.OnRelease()
	{
		gameplayButtonsListener.OnBlowButtonReleased();
	}
}
