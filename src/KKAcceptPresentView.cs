/*
 * Rebuilds its cells from KakaoAccountManager's gift list on each refresh and sends GET_KAKAO_GIFT
 * for one sender or for all. A response handler is registered before each send and removed when
 * the matching answer arrives. On success the account manager records the taken gifts and both the
 * player info and this list are refreshed; otherwise an alert shows the error code or the
 * exception text.
 */
using System.Collections.Generic;
using UnityEngine;

// The gifts from Kakao friends not yet taken, one cell each; a cell takes its gift, the view's button takes all.
public class KKAcceptPresentView : MonoBehaviour
{
	[SerializeField]
	private KKAcceptPresentCell cellTemplate;
	[SerializeField]
	private GameObject go_Grid;
	[SerializeField]
	private MDSQYText lab_Empty;
	[SerializeField]
	private MDSQYText lab_TakeAll;

	private List<KKAcceptPresentCell> cells = new List<KKAcceptPresentCell>();

	public static KKAcceptPresentView CreateKKAcceptPressentView()
	{
		Object prefab = PrefabLoader.getPrefab("Pack/KKAcceptPresentView", LoadType.GAMEOBJECT);
		GameObject obj = Object.Instantiate(prefab) as GameObject;
		return obj.GetComponent<KKAcceptPresentView>();
	}

	public void FreshUIWithData()
	{
		// Old cells are destroyed before rebuilding, so a refresh after taking gifts shows only
		// what getGiftFriends still returns.
		foreach (KKAcceptPresentCell c in cells)
			Destroy(c.gameObject);
		cells.Clear();

		List<KakaoGiftFriend> gifts = KakaoAccountManager.getInstance().getGiftFriends();
		for (int i = 0; i < gifts.Count; i++)
		{
			GameObject go = Instantiate(cellTemplate.gameObject) as GameObject;
			go.name = "KKGift_" + gifts[i].ur_id;
			go.transform.parent = go_Grid.transform;
			// Cells are stacked downward 1.2 units apart, so the third gift (i = 2) sits at y =
			// -2.4.
			go.transform.localPosition = new Vector3(0, -1.2f * i, 0);
			go.SetActive(true);
			KKAcceptPresentCell cell = go.GetComponent<KKAcceptPresentCell>();
			cell.SetGift(this, gifts[i]);
			cells.Add(cell);
		}
		// With no gifts the empty label shows its message; otherwise it is blanked.
		lab_Empty.text = gifts.Count == 0 ? StringsController.GetString(93132) : "";
		UI.SetLabelText(lab_TakeAll, 93136);
	}

	// is_all 1 takes every gift, else the gift of fr_id
	public void TakeGift(int fr_id, int is_all)
	{
		GetKakaoGiftParam param = new GetKakaoGiftParam();
		param.ur_id = onApplicationLaunched.playerController.ur_id;
		param.fr_id = fr_id;
		param.is_all = is_all;
		// The handler is registered before the send; ResponseTakeGift ignores other request types
		// and unregisters itself on the GET_KAKAO_GIFT answer.
		TALVENONetController.netCtrlInstance.RegisterRespondMethod(ResponseTakeGift);
		onApplicationLaunched.networkEngine.httpEngine.sendHttpRequest(RequestFactory.instanceHttpRequest(RequestType.GET_KAKAO_GIFT, param));
		// The connecting indicator stays up until ResponseTakeGift hides it.
		Conntecting.ShowView(93134);
	}

	private void OnBtnTakeAll()
	{
		// fr_id 0 with is_all 1 asks for every gift at once.
		TakeGift(0, 1);
	}

	private void ResponseTakeGift(Response r)
	{
		// Answers to other requests are skipped here, which leaves this handler registered.
		if (r.request.requestType != RequestType.GET_KAKAO_GIFT)
			return;
		Conntecting.HiddenView();
		TALVENONetController.netCtrlInstance.DeleteRespondEventMethod(ResponseTakeGift);
		CommonResponse cr = r as CommonResponse;
		ExceptionResponse er = r as ExceptionResponse;
		// Success needs a CommonResponse without ERROR status; otherwise the alert text comes from
		// TALVENO.YEStrings with the response's error code or the exception text.
		if (cr != null && cr.status != Response.ERROR)
		{
			KakaoAccountManager.getInstance().getKakaoFriendGift(r.request, cr);
			SQYUIPlayer.playerInstanse.freshPlayerInfo();
			FreshUIWithData();
		}
		else
		{
			TALVENOAlertView av = TALVENOAlertView.CreateAlertView(1, cr != null ? TALVENO.YEStrings(cr.errorCode, 1050) : TALVENO.YEStrings(er.exception, 1050));
			av.myAlertViewBehaviour += AlertViewBehaviour;
			av.showView();
		}
	}

	/// <summary>
	/// OK hides the alert, and once it is hidden its object is destroyed.
	/// </summary>
	private void AlertViewBehaviour(MDAlertBehaviour ab, MDBaseAlertView alertView)
	{
		if (ab == MDAlertBehaviour.CLICK_OK)
			alertView.hiddenView();
		else if (ab == MDAlertBehaviour.VIEW_DID_HIDDEN)
			Destroy(alertView.gameObject);
	}
}
