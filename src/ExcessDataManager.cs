/*
 * Holds the blessing and timed gift data in one lazily made instance and sends their four
 * requests. Each response type's handleResponse fills the fields, and then the handler registered
 * here calls back.
 */
using System;

// the excess panels' data from the server
public class ExcessDataManager
{
    private static ExcessDataManager mInstance;

    public static ExcessDataManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new ExcessDataManager();
            }
            return mInstance;
        }
    }

    public BlessingState blessingState;
    public BlessingPrize blessingPrize;
    public CompoteState compoteState;
    public CompotePrize compotePrize;

    public static void requestBlessingState(Action callback)
    {
        Request(RequestType.BLESSING_STATE, callback);
    }

    public static void requestBlessingPrize(Action callback)
    {
        Request(RequestType.BLESSING_PRIZE, callback);
    }

    public static void requestCompoteState(Action callback)
    {
        Request(RequestType.COMPOTE_STATE, callback);
    }

    public static void requestCompotePrize(Action callback)
    {
        Request(RequestType.COMPOTE_PRIZE, callback);
    }

    // the answer is stored by its handleResponse before the handlers run
    private static void Request(RequestType type, Action callback)
    {
        TALVENONetController.RespondEnd handler = null;
        // The handler is declared before it is assigned so the delegate can remove itself. It
        // skips other request types, stays registered until its type answers, and unregisters
        // before calling back.
        handler = delegate(Response response)
        {
            if (response.request != null && response.request.requestType == type)
            {
                TALVENONetController.netCtrlInstance.DeleteRespondEventMethod(handler);
                callback();
            }
        };
        TALVENONetController.netCtrlInstance.RegisterRespondMethod(handler);
        onApplicationLaunched.networkEngine.httpEngine.sendHttpRequest(RequestFactory.instanceHttpRequest(type, new CommonParam(onApplicationLaunched.playerController.ur_id)));
    }
}
