/*
 * Shows a one-button alert and frees it afterwards: OK starts the hide, and once the view reports
 * that it has hidden, its object is destroyed.
 */
using UnityEngine;

// The network-error dialog: the message with an OK button, destroyed once hidden.
public class ShowNetworkError
{
    public static void showAlert(string message)
    {
        // String 1050 titles the OK button; with only two texts, no cancel button is shown.
        TALVENOAlertView av = TALVENOAlertView.CreateAlertView(0, new string[] { message, StringsController.GetString(1050) });
        av.myAlertViewBehaviour += onAlert;
        av.showView();
    }

    private static void onAlert(MDAlertBehaviour ab, MDBaseAlertView alertView)
    {
        if (ab == MDAlertBehaviour.CLICK_OK)
        {
            alertView.hiddenView();
        }
        else if (ab == MDAlertBehaviour.VIEW_DID_HIDDEN)
        {
            Object.Destroy(alertView.gameObject);
        }
    }
}
