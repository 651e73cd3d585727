/*
 * Forwards the continue, VIP continue and cancel button clicks to the assigned
 * ContinueSceneManager. Each handler casts the manager to IContinueScenemanagerButtonsListener and
 * calls the matching method on it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContinueSceneButtonsListener : MonoBehaviour
{
	[SerializeField] private ContinueSceneManager continueSceneManager;

	public void OnContinueButtonClicked()
	{
		((IContinueScenemanagerButtonsListener)continueSceneManager).OnContinueButtonClicked();
	}
	
	public void OnContinueButtonClickedVip()
	{
		((IContinueScenemanagerButtonsListener)continueSceneManager).OnContinueButtonClickedVip();
	}
	
	public void OnCancelButtonClicked()
    {
		((IContinueScenemanagerButtonsListener)continueSceneManager).OnCancelButtonClicked();
    }
}
