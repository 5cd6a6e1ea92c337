/*
 * An alert for one monthly reward. The title is set at creation and the text from the first entry
 * of the data array.
 */
using UnityEngine;

// The monthly reward of today (the server gives it with the answer); closing just hides it.
public class TALVENOMonthlyRewardEventView : MDBaseAlertView
{
    [SerializeField]
    private MDSQYText lab_Title;
    [SerializeField]
    private MDSQYText lab_Content;

    public static TALVENOMonthlyRewardEventView CreateMonthlyRewardEventView()
    {
        GameObject go = Instantiate(PrefabLoader.getPrefab("Pack/TALVENOMonthlyRewardEventView", LoadType.GAMEOBJECT)) as GameObject;
        TALVENOMonthlyRewardEventView v = go.GetComponent<TALVENOMonthlyRewardEventView>();
        v.lab_Title.text = StringsController.GetString(38028);
        return v;
    }

    public void FreshUIWithData(MonthlyReward[] data)
    {
        // Only data[0] is used, so the array needs at least one entry; later entries are ignored.
        lab_Content.text = string.Format(StringsController.GetString(38029), data[0].day, data[0].stone);
    }

    private void OnBtnClose()
    {
        // Hides without destroying, so the same view can be shown again.
        hiddenView();
    }
}
