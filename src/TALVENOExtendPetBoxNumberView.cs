/*
 * Extends the player's pet box with stones after the player confirms. ShowAlertView fills the
 * labels, subscribes OnBehaviour and shows the alert. Cancel closes it. OK registers
 * ResponseExtend with the net controller, sends EXTEND_PET_BOX and shows the connecting overlay.
 * ResponseExtend unregisters itself, hides the overlay, applies the server's numbers or shows an
 * error, and closes.
 */
using UnityEngine;

// Extending the pet box for stones: OK (OnBtnOk) asks the server, whose answer (slots added, stones spent) is applied.
public class TALVENOExtendPetBoxNumberView : MDBaseAlertView
{
    /// <summary>
    /// These two values appear only in the prompt text; the slots added and stones spent come from
    /// the server's answer.
    /// </summary>
    private const int EXTEND_SLOTS = 5;
    private const int EXTEND_STONES = 10;

    [SerializeField]
    private MDSQYText lab_Content;
    [SerializeField]
    private MDSQYText lab_OK;
    [SerializeField]
    private MDSQYText lab_Cancel;

    public static TALVENOExtendPetBoxNumberView CreateExtendView()
    {
        Object prefab = PrefabLoader.getPrefab("Pack/TALVENOExtendPetBoxNumberView", LoadType.GAMEOBJECT);
        return (Object.Instantiate(prefab) as GameObject).GetComponent<TALVENOExtendPetBoxNumberView>();
    }

    public void ShowAlertView()
    {
        lab_Content.text = TALVENO.YEString(16626, EXTEND_SLOTS, EXTEND_STONES);
        lab_OK.text = StringsController.GetString(16625);
        lab_Cancel.text = StringsController.GetString(1059);
        // Every alert action goes through OnBehaviour, which ignores anything other than OK and
        // Cancel.
        myAlertViewBehaviour += OnBehaviour;
        showView();
    }

    private void OnBehaviour(MDAlertBehaviour ab, MDBaseAlertView view)
    {
        if (ab == MDAlertBehaviour.CLICK_CANCEL)
        {
            close();
            return;
        }
        if (ab != MDAlertBehaviour.CLICK_OK)
            return;
        // The handler is registered before sending so that it is among the handlers captured for
        // this request.
        TALVENONetController.netCtrlInstance.RegisterRespondMethod(ResponseExtend);
        onApplicationLaunched.networkEngine.httpEngine.sendHttpRequest(RequestFactory.instanceHttpRequest(RequestType.EXTEND_PET_BOX, new CommonParam(onApplicationLaunched.playerController.ur_id)));
        Conntecting.ShowView(2036);
    }

    private void close()
    {
        hiddenView();
        Destroy(gameObject);
    }

    private void ResponseExtend(Response r)
    {
        // Answers to other requests also reach this handler, so it acts only on its own type and
        // otherwise stays registered.
        if (r.request.requestType != RequestType.EXTEND_PET_BOX)
            return;
        TALVENONetController.netCtrlInstance.DeleteRespondEventMethod(ResponseExtend);
        Conntecting.HiddenView();
        CommonResponse cr = r as CommonResponse;
        // A CommonResponse without the error status counts as success; anything that is not a
        // CommonResponse is taken to be an ExceptionResponse.
        if (cr != null && cr.status != Response.ERROR)
        {
            PlayerController pc = onApplicationLaunched.playerController;
            // data[0] is the slots added and data[1] the stones spent; for example, a box of 20
            // and 30 stones with data {5, 10} becomes a box of 25 and 20 stones.
            pc.ur_petBox += cr.data[0];
            pc.ur_stone -= cr.data[1];
            onApplicationLaunched.petController.hasBeenExtendedTeam = true;
            pc.saveToFile();
            SQYUIPlayer.playerInstanse.freshPlayerInfo();
            UIPrompt.ShowErrorPrompt(TALVENO.YEString(16627, pc.ur_petBox), null);
        }
        else if (cr != null)
        {
            UIPrompt.ShowErrorPrompt(r.errorCode, null);
        }
        else
        {
            UIPrompt.ShowErrorPrompt(((ExceptionResponse)r).exception, null);
        }
        // The view closes after success and after either kind of error, so it is destroyed once
        // the answer arrives.
        close();
    }
}
