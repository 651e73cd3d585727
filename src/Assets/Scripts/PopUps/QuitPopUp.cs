/*
 * A quit confirmation pop-up: back hides it, and quit asks the application to exit.
 */
using UnityEngine;

public class QuitPopUp : MonoBehaviour
{
	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void OnButtonQuit()
	{
		Debug.Log("OnButtonQuit");

		Application.Quit();
	}

	public void OnButtonBack()
	{
		Hide();
	}
}
