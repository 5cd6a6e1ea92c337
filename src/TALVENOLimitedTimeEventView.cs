/*
 * An alert for a limited-time bundle. Its title is set at creation and its text from the bundle's
 * stones and end time; the static flag follows every show and hide.
 */
using UnityEngine;

// The limited-time offer: its stones and end; OK takes it, Cancel lets it go.
public class TALVENOLimitedTimeEventView : MDBaseAlertView
{
    /// <summary>
    /// Static, so it reflects the last show or hide of any instance, not of one view.
    /// </summary>
    public static bool shown = false;

    [SerializeField]
    private MDSQYText lab_Title;
    [SerializeField]
    private MDSQYText lab_Content;

    public static TALVENOLimitedTimeEventView CreateLimitedTimeEventView()
    {
        GameObject go = Instantiate(PrefabLoader.getPrefab("Pack/TALVENOLimitedTimeEventView", LoadType.GAMEOBJECT)) as GameObject;
        TALVENOLimitedTimeEventView v = go.GetComponent<TALVENOLimitedTimeEventView>();
        v.lab_Title.text = StringsController.GetString(38025);
        return v;
    }

    public void FreshUIWithData(LimitedTimeBundle bundle)
    {
        lab_Content.text = string.Format(StringsController.GetString(38026), bundle.stone, bundle.eTime);
    }

    public override void showView()
    {
        // The flag is set before the base class shows the view and cleared before it hides it.
        shown = true;
        base.showView();
    }

    public override void hiddenView()
    {
        shown = false;
        base.hiddenView();
    }
}
