/*
 * Instantiates the dialog prefab and fills its content label with a fixed string-table text;
 * showing it and handling its buttons are left to the caller through the base view's event.
 */
using UnityEngine;

// Confirms a taken limited-time offer.
public class LimitedTimeConfirmDialog : MDBaseAlertView
{
    [SerializeField]
    private MDSQYText lab_Content;

    public static LimitedTimeConfirmDialog CreateLimitedTimeConfirmDialog()
    {
        GameObject go = Instantiate(PrefabLoader.getPrefab("Pack/LimitedTimeConfirmDialog", LoadType.GAMEOBJECT)) as GameObject;
        LimitedTimeConfirmDialog v = go.GetComponent<LimitedTimeConfirmDialog>();
        v.lab_Content.text = StringsController.GetString(38027);
        return v;
    }
}
