/*
 * Sets up the purchase service once. The first instance picks the dummy or Unity IAP manager
 * prefab, clones it as its own child, gives it the shared UI and publishes it as the static
 * Instance. Any later instance destroys its own GameObject.
 */
using UnityEngine;

public class InAppManager : MonoBehaviour
{
    public InAppManagerUI ui;
    public InAppManager_UnityIAP unityIAP;
    public InAppManager_Dummy dummy;

    public static IInAppManager Instance;

    private void Awake()
    {
        if (Instance == null)
        {
            var manager = GetManager();
            manager.Init(ui);

            Instance = manager;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private InAppManager_Base GetManager()
    {
        // The editor always gets the dummy, and so does any build whose setting asks for it.
        if (DBs.BuildSettingsDB.InAppDummyMode || PlatformRecognition.IsEditor)
        {
            return InstantiateManager(dummy);
        }
        else
        {
            return InstantiateManager(unityIAP);
        }
    }

    private InAppManager_Base InstantiateManager(InAppManager_Base managerComponent)
    {
        var GO = Instantiate(managerComponent.gameObject, transform);
        return GO.GetComponent<InAppManager_Base>();
    }
}
