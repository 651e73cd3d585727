using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Parent class for each shop item.
/// </summary>
public abstract class ShopContent : MonoBehaviour
{
    #region Protected Fields Exposed In Editor



    [SerializeField]
    protected ScrollRect scroll;

    #endregion

    #region Protected Members

    protected ShopUIEventsListener shopUIEventsListener;

    #endregion

    /// <summary>
    /// Subclasses that override this should call the base so the listener is kept.
    /// </summary>
    public virtual void Init(ShopUIEventsListener shopUIEventsListener)
    {
        this.shopUIEventsListener = shopUIEventsListener;
    }

    public virtual void Load() { }

    public virtual void Unload() { }

    /// <summary>
    /// Activates the content. Overridden mainly to play an animation.
    /// </summary>
    public virtual void Show()
    {
        gameObject.SetActive(true);
    }

    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The base does nothing. The default ID is 0 when none is given.
    /// </summary>
    public virtual void RefreshStates(int selectedID = 0) { }

    public virtual void ScrollToSelected() { }
}
