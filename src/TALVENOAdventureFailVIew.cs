/*
 * Creates the fail alert with its texts filled in, then relays every alert event to myFailViewEnd
 * with the button index last chosen. The raiders and egg buttons set that index before reporting
 * OK, so a listener can tell them apart; btnIndex stays 0 until one of them is pressed.
 */
using UnityEngine;

// A lost adventure: see the clear teams (button 1), get eggs (button 2) or close.
public class TALVENOAdventureFailVIew : MDBaseAlertView
{
    public delegate void FailViewEnd(MDAlertBehaviour ab, TALVENOAdventureFailVIew afv, int btnIndex);
    public FailViewEnd myFailViewEnd;

    [SerializeField]
    private MDSQYText lab_Content;
    [SerializeField]
    private MDSQYText lab_Raiders;
    [SerializeField]
    private MDSQYText lab_Egg;
    [SerializeField]
    private MDSQYText lab_Close;

    private int btnIndex;

    public static TALVENOAdventureFailVIew CreateAdFailView()
    {
        Object prefab = PrefabLoader.getPrefab("Pack/TALVENOAdventureFailVIew", LoadType.GAMEOBJECT);
        TALVENOAdventureFailVIew view = (Object.Instantiate(prefab) as GameObject).GetComponent<TALVENOAdventureFailVIew>();
        view.lab_Content.text = StringsController.GetString(16630);
        view.lab_Raiders.text = StringsController.GetString(16631);
        view.lab_Egg.text = StringsController.GetString(16632);
        view.lab_Close.text = StringsController.GetString(16633);
        // The view listens to its own alert events, so the relay can add the button index.
        view.myAlertViewBehaviour += view.relay;
        return view;
    }

    private void relay(MDAlertBehaviour ab, MDBaseAlertView alertView)
    {
        if (myFailViewEnd != null)
        {
            myFailViewEnd(ab, this, btnIndex);
        }
    }

    void OnBtnRaiders()
    {
        btnIndex = 1;
        report(MDAlertBehaviour.CLICK_OK);
    }

    void OnBtnEgg()
    {
        btnIndex = 2;
        report(MDAlertBehaviour.CLICK_OK);
    }
}
