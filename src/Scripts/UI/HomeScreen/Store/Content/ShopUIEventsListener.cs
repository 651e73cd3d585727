/// <summary>
/// Callbacks for opening and closing the gum info and gum randomize machine views.
/// </summary>
public interface ShopUIEventsListener
{
    void OnGumInfoOpened();
    void OnGumInfoClosed();
    void OnGumRandomizeMachineOpen();
    void OnGumRandomizeMachineClosed();
}
