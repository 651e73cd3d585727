using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Maps the Escape key, which is also Android's back button, to a UI button. Each frame it gives
/// way if any listed overriding handler is active; otherwise Escape clicks the button when the
/// button is active and interactable, or quits the game when canExitGame is set. With
/// overrideAllBackButtons, enabling one handler disables every other handler, and disabling it
/// enables all of them again. This is why two such handlers must not be enabled at once, as the
/// tooltip warns.
/// </summary>
public class BackButtonSupport : MonoBehaviour
{
    [SerializeField]
    private Button button;
    [Tooltip("If any of this scripts is enabled, this one is off")]
    [SerializeField]
    private BackButtonSupport[] overridingBackButtons;
    [Tooltip("If any of this scripts is enabled, they will be disabled for as long as this one is enabled. Do not have more than one BackButtonSupport with overrideAllBackButtons get enabled at the same time, because they will disable one another")]
    [SerializeField]
    private bool overrideAllBackButtons;
    [SerializeField]
    private bool canExitGame;

    protected virtual void OnEnable()
    {
        if(overrideAllBackButtons)
        {
            // FindObjectsOfTypeAll also returns inactive objects and prefab assets, so handlers on
            // hidden objects are disabled as well.
            var objs = Resources.FindObjectsOfTypeAll(typeof(BackButtonSupport)) as BackButtonSupport[];
            foreach(var go in objs)
            {
                if(go.GetInstanceID() != GetInstanceID())
                {
                    go.enabled = false;
                }
            }
        }
    }

    protected virtual void OnDisable()
    {
        if (overrideAllBackButtons)
        {
            var objs = Resources.FindObjectsOfTypeAll(typeof(BackButtonSupport)) as BackButtonSupport[];
            foreach (var go in objs)
            {
                if (go.GetInstanceID() != GetInstanceID())
                {
                    // Every other handler is enabled again, including any that were already
                    // disabled before this one was enabled.
                    go.enabled = true;
                }
            }
        }
    }

    protected virtual void Update()
    {
        // Any active overriding handler takes over Escape for this frame, so this handler returns
        // before reading input.
        foreach(var go in overridingBackButtons)
        {
            if(go != null && go.isActiveAndEnabled)
            {
                return;
            }
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // A hidden or non-interactable button falls through to the exit check instead of being
            // clicked.
            if(button != null && button.isActiveAndEnabled && button.IsInteractable())
            {
                Debug.Log("BackButtonClick. Scene: " + gameObject.scene.name + "  Object: " + gameObject.name);
                button.onClick.Invoke();
            }
            else if(canExitGame)
            {
                Debug.Log("BackButtonExitGame. Scene: " + gameObject.scene.name + "  Object: " + gameObject.name);
                Application.Quit();
            }
        }
    }
}
