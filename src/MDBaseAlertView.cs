using UnityEngine;

// Base of the dialogs: shows, hides and reports each step and button to myAlertViewBehaviour.
// A button tap is SendMessage("OnBtnOk" / "OnBtnCancel" / "OnBtnOther") on the view's object; it only reports, and the listener hides the view.
public class MDBaseAlertView : MonoBehaviour
{
    public delegate void AlertViewBehaviour(MDAlertBehaviour ab, MDBaseAlertView alertView);

    public event AlertViewBehaviour myAlertViewBehaviour;

    public int alertTag;

    protected void report(MDAlertBehaviour ab)
    {
        if (myAlertViewBehaviour != null)
        {
            myAlertViewBehaviour(ab, this);
        }
    }

    public virtual void showView()
    {
        gameObject.SetActive(true);
        report(MDAlertBehaviour.VIEW_WILL_SHOW);
    }

    public virtual void hiddenView()
    {
        report(MDAlertBehaviour.VIEW_WILL_HIDDEN);
        hiddenViewEnd();
    }

    protected void showViewEnd()
    {
        report(MDAlertBehaviour.VIEW_DID_SHOW);
    }

    protected void hiddenViewEnd()
    {
        gameObject.SetActive(false);
        report(MDAlertBehaviour.VIEW_DID_HIDDEN);
    }

    public void OnBtnOk()
    {
        report(MDAlertBehaviour.CLICK_OK);
    }

    public void OnBtnCancel()
    {
        report(MDAlertBehaviour.CLICK_CANCEL);
    }

    public void OnBtnOther()
    {
        report(MDAlertBehaviour.CLICK_OTHER);
    }
}
