/*
 * Shows the player's talent totals and runs the talent-reset flow: a reset button press checks
 * stones and learned state, opens one of three alerts, and on confirmation sends the remove-gift
 * request. Every alert this class opens reports back to AlertViewBehaviour, which acts by the
 * alert's numeric tag, and ResponseResetTalent refreshes the player, gift, top and talent views
 * once the server answers. Start must run before freshTalent, since it assigns the controllers
 * that freshTalent reads.
 */
using UnityEngine;

/// <summary>
/// TF_ bottom controller.
/// </summary>
public class SQYTF_BottomCtrl : MonoBehaviour {
	
	/// <summary>
	/// The lab_ assign talent.
	/// </summary>
	public MDSQYText	lab_AssignTalent;
	/// <summary>
	/// The lab_ total talent.
	/// </summary>
	public MDSQYText	lab_TotalTalent;
	/// <summary>
	/// The lab_ can use gift point.
	/// </summary>
	[SerializeField]
	private MDSQYText	lab_CanUseGiftPoint;
	/// <summary>
	/// The lab_ total gift point.
	/// </summary>
	[SerializeField]
	private MDSQYText	lab_TotalGiftPoint;
	/// <summary>
	/// The lab_ reset title.
	/// </summary>
	[SerializeField]
	private MDSQYText	lab_ResetTitle;
	/// <summary>
	/// The cs_top ctrl.
	/// </summary>
	[SerializeField]
	private TALVENOTopInfoController	cs_topCtrl;

	/** 玩家信息控制中心 **/
	private PlayerController	pCtrl;
	/** 礼物信息控制中心. **/
	private	GiftController		gCtrl;

	/// <summary>
	/// Points at the last instance whose Awake ran; nothing shown clears it.
	/// </summary>
	public	static SQYTF_BottomCtrl	bottomCtrl;

	private void Awake()
	{
		bottomCtrl = this;
	}

	void Start () 
	{
		UI.SetLabelText(lab_CanUseGiftPoint, 1205);
		UI.SetLabelText(lab_TotalGiftPoint, 1206);
		UI.SetLabelText(lab_ResetTitle, 1187);
		
		// pCtrl and gCtrl are assigned only here, so freshTalent called from outside before Start
		// would dereference null.
		pCtrl = onApplicationLaunched.playerController;
		gCtrl = pCtrl.giftController;
		freshTalent();
	}
	
	/// <summary>
	/// Frshs the talent.
	/// </summary>
	public void freshTalent()
	{
		// The two labels read different sources: the player's own total on one, the gift
		// controller's computed total on the other.
		lab_AssignTalent.text = "" + pCtrl.totalGiftPoint;
		lab_TotalTalent.text = "" + gCtrl.getTotalGiftPoint();
	}

	/// <summary>
	/// Raises the button reset talent event.
	/// </summary>
	private void OnBtnResetTalent()
	{
		// With, say, 4 stones the tag-3 alert opens, whose OK leads to the stone shop; with 5 or
		// more, checkIfLearn(1) chooses between the reset alert (tag 1) and the tag-2 notice.
		if(pCtrl.ur_stone < 5)
		{
			TALVENOAlertView av = TALVENOAlertView.CreateAlertView(3,TALVENO.YEStrings(1080,1072,1059));
			av.myAlertViewBehaviour += AlertViewBehaviour;
			av.showView();
		}else{
			if(gCtrl.checkIfLearn(1))
			{
				TALVENOAlert_Reset   resetAlert = TALVENOAlert_Reset.CreateResetAlertView();
				
				resetAlert.alertTag = 1;
				resetAlert.transform.position = new Vector3(0,0,-25);
				resetAlert.myAlertViewBehaviour += AlertViewBehaviour;
				resetAlert.showView();
			}else{
				TALVENOAlertView av = TALVENOAlertView.CreateAlertView(2,TALVENO.YEStrings(1049,1050));
				av.myAlertViewBehaviour += AlertViewBehaviour;
				av.showView();
				
			}
		}
	}

	private void AlertViewBehaviour(MDAlertBehaviour ab, MDBaseAlertView alertView)
	{
		// One handler serves every alert this class creates; the tag set at creation, 1 to 5,
		// picks the action.
		int tag = alertView.alertTag;
		switch (ab) 
		{
		case MDAlertBehaviour.CLICK_OK:
			{
				// OK hides the alert before acting on its tag, so tags 2, 4 and 5 only close.
				alertView.hiddenView();
				if(tag == 1)	//重置点
				{
					// The reply handler is registered before the request goes out, and the
					// connecting view stays up until ResponseResetTalent hides it.
					TALVENONetController.netCtrlInstance.RegisterRespondMethod(ResponseResetTalent);
					TALVENONetController.netCtrlInstance.RequestRemoveGift();
					Conntecting.ShowView(2036);
					
				}else if(tag == 2){
					;
				}else if(tag == 3){//没有石头跳转到商店
					
					TALVENOTalentController.talentCtrl.OnBtnBack();
					SQYUIController.uiCtrlInstance.ViewToStoneShop();
				}
				else if(tag == 4){
				}
			}
			break;
		case MDAlertBehaviour.CLICK_CANCEL:
		{
			// Cancel hides only tags 1 and 3; other tags ignore it.
			if(tag == 1)
			{
				alertView.hiddenView();
			}else if(tag == 3){
				alertView.hiddenView();
			}
		}
			break;
		case MDAlertBehaviour.VIEW_DID_HIDDEN:
		{
			// Each alert's object is destroyed once it reports being hidden, so every hide path
			// ends here.
			Destroy(alertView.gameObject);
			
		}
			break;
		default:
			break;
		}
	}
	
	private void ResponseResetTalent(object obj)
	{
		Conntecting.HiddenView();
		
		// Unregistering at once means only one reply is handled per request.
		TALVENONetController.netCtrlInstance.DeleteRespondEventMethod(ResponseResetTalent);
		RemoveGift rg = obj as RemoveGift;
		
		ExceptionResponse er = obj as ExceptionResponse;
		
		// A reply that is neither type only clears the connecting view.
		if(rg != null)
		{
			if(rg.status != Response.ERROR)
			{
				SQYUIPlayer.playerInstanse.freshPlayerInfo();
				
				TALVENOTalentGiftViews.talentGiftViews.freshAllGiftView();
				
				cs_topCtrl.freshTopInformation();
				freshTalent();
				TALVENOTalentInfoView.talentInifoView.resetTalentInfoView();
			}else{
				// Server errors get tag 4 and exceptions tag 5; both sit at z -50 and close on OK
				// with no further action.
				TALVENOAlertView av = TALVENOAlertView.CreateAlertView(4,TALVENO.YEStrings(rg.errorCode,1050));
				av.transform.position = new Vector3(0,0,-50);
				av.myAlertViewBehaviour += AlertViewBehaviour;
				av.showView();
			}
		}else if(er != null)
		{
			TALVENOAlertView av = TALVENOAlertView.CreateAlertView(5,TALVENO.YEStrings(er.exception,1050));
			av.transform.position = new Vector3(0,0,-50);
			av.myAlertViewBehaviour += AlertViewBehaviour;
			av.showView();
		}
	}
}
