/*
 * Shows purchase feedback that stays alive across scene loads: one loading object while a purchase
 * runs, then a success or failure popup that replaces it. Callers must show the loading object
 * before either popup, because each popup first destroys it and logs an error if none exists.
 * Showing the loading object twice logs an error and keeps the first one.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class InAppManagerUI : MonoBehaviour
{
    [SerializeField] private GameObject loadingPrefab;
    [SerializeField] private GameObject resultPopupPrefab;

    private GameObject loadingObject;

    public void ShowLoadingObject()
    {
        if(loadingObject == null)
        {
            loadingObject = Instantiate(loadingPrefab);
            DontDestroyOnLoad(loadingObject);
        }
        else
        {
            Debug.LogError("LoadingObject already exists");
        }
    }

    public void ShowSuccessPopup(InAppProduct product)
    {
        HideLoadingObject();
        var resultsPopup = SpawnResultPopup();
        // The popup shows the display name from InAppDB, not the enum value.
        var productName = DBs.InAppDB.GetInAppInfo(product).Name;
        resultsPopup.ShowSuccessPopup(productName);
    }

    public void ShowFailurePopup(PurchaseFailureReason failureReason)
    {
        HideLoadingObject();
        var resultsPopup = SpawnResultPopup();
        resultsPopup.ShowFailurePopup(failureReason);
    }

    private void HideLoadingObject()
    {
        if (loadingObject != null)
        {
            Destroy(loadingObject);
            loadingObject = null;
        }
        else
        {
            Debug.LogError("NoLoadingObjectToDestroy");
        }
    }

    private InAppResultPopupUI SpawnResultPopup()
    {
        var popup = Instantiate(resultPopupPrefab).GetComponent<InAppResultPopupUI>();
        DontDestroyOnLoad(popup.gameObject);
        return popup;
    }
}
