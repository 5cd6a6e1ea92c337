/*
 * Keeps the helper list from the server. If there is no list yet, getAssistantList sends
 * GET_ASSISTANT_LIST, shows the connecting cover and returns false.
 */
using System.Collections.Generic;

// The helpers the player may take into an adventure, as the server last sent them; a used
// helper is gone until the list is asked for again.
public class AssistantController
{
    private List<Player> assistants;

    public bool getAssistantList(out List<Player> list)
    {
        list = assistants;
        if (assistants == null)
        {
            requestAssistantList();
            Conntecting.ShowView(2036);
            return false;
        }
        return true;
    }

    public void requestAssistantList()
    {
        // Removing the handler before registering it stops repeated requests from stacking it
        // twice.
        TALVENONetController.netCtrlInstance.DeleteRespondEventMethod(ResponseAssistantList);
        TALVENONetController.netCtrlInstance.RegisterRespondMethod(ResponseAssistantList);
        onApplicationLaunched.networkEngine.httpEngine.sendHttpRequest(RequestFactory.instanceHttpRequest(RequestType.GET_ASSISTANT_LIST, new CommonParam(onApplicationLaunched.playerController.ur_id)));
    }

    private void ResponseAssistantList(Response r)
    {
        // The handler sees every response, so it skips other request types and stays registered
        // until its own answer arrives. An error answer hides the cover but keeps the old list.
        if (r.request == null || r.request.requestType != RequestType.GET_ASSISTANT_LIST)
            return;
        TALVENONetController.netCtrlInstance.DeleteRespondEventMethod(ResponseAssistantList);
        Conntecting.HiddenView();
        AssistantListResponse ar = r as AssistantListResponse;
        if (ar != null && ar.status != Response.ERROR && ar.data != null)
        {
            assistants = new List<Player>(ar.data);
        }
    }

    public void useAssistant(Player p)
    {
        if (assistants != null)
        {
            assistants.Remove(p);
        }
    }
}
