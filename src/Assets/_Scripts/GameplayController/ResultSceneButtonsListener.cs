/*
 * Forwards the close button on the result screen to the result scene manager through its listener
 * interface.
 */
using UnityEngine;

public class ResultSceneButtonsListener : MonoBehaviour
{
    [SerializeField]
    private ResultSceneManager resultSceneManager;

    public void OnCloseResultSceneButtonClicked()
    {
        ((IResultScenemanagerButtonsListener)resultSceneManager).OnCloseResultSceneButtonClicked();
    }
}
