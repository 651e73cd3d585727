/*
 * Turns raw blow-button events into one press and one release for the gameplay controller.
 * Repeated presses and unmatched releases are dropped.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameplayButtonsListener : MonoBehaviour
{
    [SerializeField] private GameSceneManager gameSceneManagerButtonsListener;
    [SerializeField] private GameplayController gameplayControllerButtonsListener;

    /// <summary>
    /// True from a forwarded press until the next release or balloon break.
    /// </summary>
    private bool isPressed;

    public void OnBlowButtonPressed()
    {
        if (!isPressed)
        {
            ((IGameplayControllerButtonsListener)gameplayControllerButtonsListener).OnBlowButtonPressed();
        }

        isPressed = true;
    }

    public void OnBlowButtonReleased()
    {
        if (isPressed)
        {
            ((IGameplayControllerButtonsListener)gameplayControllerButtonsListener).OnBlowButtonReleased();
        }

        isPressed = false;
    }
    
	/// <summary>
	/// Clears the press state without telling the controller, so the release that follows a break
	/// is not forwarded.
	/// </summary>
	public void OnBalloonBreak()
	{
        isPressed = false;
    }
}
