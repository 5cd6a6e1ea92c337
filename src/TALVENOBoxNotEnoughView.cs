/*
 * Creates the box-full dialog from its prefab; FreshUI then writes the message with the overflow
 * count and the three button titles from the strings table.
 */
using UnityEngine;

// The pet box is over full: sell (OK), merge (cancel) or extend the box (other).
public class TALVENOBoxNotEnoughView : MDBaseAlertView
{
    [SerializeField]
    private MDSQYText lab_Content;
    [SerializeField]
    private MDSQYText lab_Sell;
    [SerializeField]
    private MDSQYText lab_Merge;
    [SerializeField]
    private MDSQYText lab_Extend;

    public static TALVENOBoxNotEnoughView CreateBoxNotView()
    {
        Object prefab = PrefabLoader.getPrefab("Pack/TALVENOBoxNotEnoughView", LoadType.GAMEOBJECT);
        return (Object.Instantiate(prefab) as GameObject).GetComponent<TALVENOBoxNotEnoughView>();
    }

    public void FreshUI(int over)
    {
        // The count fills the message's first slot; an over of 3 turns {0} into 3.
        lab_Content.text = TALVENO.YEString(16622, over);
        lab_Sell.text = StringsController.GetString(16623);
        lab_Merge.text = StringsController.GetString(16624);
        lab_Extend.text = StringsController.GetString(16625);
    }
}
