/*
 * Creates, fills and shows the message in one call and listens to its own event: OK hides it and
 * then calls ViewToShop(0), Cancel only hides it, and the hidden event destroys the object.
 */
using UnityEngine;

// the limited-time sale's message after a won battle: OK opens the stone shop
public class MessageBuy : MDBaseAlertView
{
    public MDSQYText lab_Content;

    public static MessageBuy CreateMessageBuy()
    {
        Object prefab = PrefabLoader.getPrefab("Pack/MessageBuy", LoadType.GAMEOBJECT);
        GameObject go = Instantiate(prefab) as GameObject;
        MessageBuy view = go.GetComponent<MessageBuy>();
        view.lab_Content.text = StringsController.GetString(14701);
        view.myAlertViewBehaviour += view.OnAlertBehaviour;
        view.showView();
        return view;
    }

    private void OnAlertBehaviour(MDAlertBehaviour ab, MDBaseAlertView alertView)
    {
        if (ab == MDAlertBehaviour.CLICK_OK)
        {
            // Hiding reports VIEW_DID_HIDDEN, which destroys the object, but Destroy waits until
            // the end of the frame, so the shop call that follows still runs.
            hiddenView();
            SQYUIController.uiCtrlInstance.ViewToShop(0);
        }
        else if (ab == MDAlertBehaviour.CLICK_CANCEL)
        {
            hiddenView();
        }
        else if (ab == MDAlertBehaviour.VIEW_DID_HIDDEN)
        {
            Destroy(gameObject);
        }
    }
}
