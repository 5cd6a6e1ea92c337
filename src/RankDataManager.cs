// The ranking from the server; a request hands on to its callback once the list is here.
public class RankDataManager
{
    public delegate void RankListEnd();

    public static Player[] rankList = new Player[0];
    private static RankListEnd callback;

    /// <summary>
    /// Only the latest callback is kept, so a second request before the answer arrives replaces the
    /// first one's callback.
    /// </summary>
    public static void RequestRankList(RankListEnd end)
    {
        callback = end;
        Conntecting.ShowView(2036);
        // Removing the handler before adding it again keeps it registered once, even when requests
        // are repeated.
        TALVENONetController.netCtrlInstance.DeleteRespondEventMethod(ResponseRankList);
        TALVENONetController.netCtrlInstance.RegisterRespondMethod(ResponseRankList);
        onApplicationLaunched.networkEngine.httpEngine.sendHttpRequest(RequestFactory.instanceHttpRequest(RequestType.RANK_LIST, new CommonParam(onApplicationLaunched.playerController.ur_id)));
    }

    private static void ResponseRankList(Response r)
    {
        // The handler is called for every response, so anything that is not an answer to RANK_LIST
        // is ignored here.
        if (r.request == null || r.request.requestType != RequestType.RANK_LIST)
        {
            return;
        }
        // Unregisters as soon as the rank answer arrives, so later responses no longer reach it.
        TALVENONetController.netCtrlInstance.DeleteRespondEventMethod(ResponseRankList);
        Conntecting.HiddenView();
        // An answer of any other type is read as an ExceptionResponse, and its exception is shown.
        RankListResponse rank = r as RankListResponse;
        if (rank == null)
        {
            UIPrompt.ShowErrorPrompt(((ExceptionResponse)r).exception, null);
            return;
        }
        if (rank.status == Response.ERROR)
        {
            UIPrompt.ShowErrorPrompt(r.errorCode, null);
            return;
        }
        // rankList and the callback are reached only on success; on either error the old list
        // stays and the callback is not called.
        rankList = rank.data;
        callback();
    }
}
