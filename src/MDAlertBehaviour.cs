/// <summary>
/// The steps and button taps that a dialog reports to its listener.
/// </summary>
public enum MDAlertBehaviour
{
    VIEW_WILL_SHOW,
    VIEW_DID_SHOW,
    VIEW_WILL_HIDDEN,
    VIEW_DID_HIDDEN,
    CLICK_OK,
    CLICK_CANCEL,
    CLICK_OTHER,
}
