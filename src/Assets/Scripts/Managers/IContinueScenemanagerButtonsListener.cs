/// <summary>
/// Callbacks for the continue screen's buttons: continue, its Vip variant, and cancel.
/// </summary>
public interface IContinueScenemanagerButtonsListener
{
    void OnContinueButtonClicked();
    void OnContinueButtonClickedVip();
    void OnCancelButtonClicked();
}
