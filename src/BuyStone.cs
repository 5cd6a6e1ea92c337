/*
 * Sends store purchase and reward receipts to the game server and shows the outcome in alert
 * dialogs. The public Start* entry points check their strings, copy the order id, signature and
 * data into fields, and hand a request closure to SheduleTask. Update then runs the queued
 * closures one per frame. Purchase requests register SendBuyMessage as the response handler; on
 * server errors it retries every two seconds until ConnectNum passes 30, then shows a failure
 * alert. Reward requests register RewardMessage instead, which shows a single alert.
 */
using System;
using System.Collections.Generic;
using CadyDB;
using UnityEngine;
using Valdemex.Entitlement;
using messages;

public class BuyStone : MonoBehaviour {
	/// <summary>
	/// Set in Awake to the most recently awakened component, so other code can reach this object
	/// without a reference.
	/// </summary>
	public static BuyStone Instance;

	/// <summary>
	/// Counts server responses for the current purchase. A value of 0 marks the first attempt,
	/// which is the only one that shows the connecting view, and any value above 30 turns the next
	/// error response into a final failure.
	/// </summary>
	private int ConnectNum;
	public string order;

	private string orderId = string.Empty;
	/// <summary>
	/// Static copy of orderId, written by ConnectServer when a request is queued, so it can be read
	/// without the instance.
	/// </summary>
	public static string myPurchaseId = string.Empty;

	private string purchaseSignature;
	private string purchaseData;
	private string amazonUserId;
	private int productStone = -1;
	private int productPrice = -1;
	private string productId = string.Empty;

	/// <summary>
	/// Closures queued from any caller and drained by Update; _queueLock guards every access to the
	/// queue.
	/// </summary>
	private Queue<Task> TaskQueue = new Queue<Task>();
	private System.Object _queueLock = new System.Object();

	private void SheduleTask(Task newTask)
	{
		lock (_queueLock)
		{
			TaskQueue.Enqueue(newTask);
		}
	}

	/// <summary>
	/// Runs at most one queued closure per frame, so three queued requests take three frames. The
	/// closure runs while the lock is held, so a SheduleTask call from another thread waits until
	/// it returns.
	/// </summary>
	private void Update()
	{
		lock (_queueLock)
		{
			if (TaskQueue.Count > 0)
			{ 
				TaskQueue.Dequeue()();
			}
		}
	}

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{

	}

	public void Info91() { }

	public void Init() { }

	public long Get91State() { return 0L; }

	public void Enter91() { }
	public void DeleteMe()
	{
		Destroy(gameObject);
	}
	public void PlayerBuyStone(int index)
	{

	}

	public int CheckOrderSerial(string cooOrderSerial)
	{
		return -100;
	}
	public void SendMessage()
	{

	}

	/// <summary>
	/// Only orderId is replaced here, so purchaseSignature and purchaseData keep whatever an
	/// earlier call stored and are sent again.
	/// </summary>
	public void StartPurchaseLogical(string oid)
	{
		if (!string.IsNullOrEmpty(oid))
		{
			orderId = oid;
			ConnectServer();
		}
	}

    public void StartTapJoyRewardLogical(string oid, string pSignature, string pData)
    {
        // All three strings must be non-empty; otherwise the call does nothing and no request is
        // queued.
        if (!string.IsNullOrEmpty(oid) && !string.IsNullOrEmpty(pData) && !string.IsNullOrEmpty(pSignature))
        {
            orderId = oid;
            purchaseData = pData;
            purchaseSignature = pSignature;
            ConnectTapJoyRewardServer();
        }
    }

    /// <summary>
    /// Sends the same ANDROID_PURCHASE request as ConnectRewardServer but registers no response
    /// handler here, so this class shows no alert for the reply.
    /// </summary>
    private void ConnectTapJoyRewardServer()
    {
        Task newTask = new Task(() =>
        {
            onApplicationLaunched.networkEngine.httpEngine.sendHttpRequest(RequestFactory.instanceHttpRequest(RequestType.ANDROID_PURCHASE, new AndroidPurchaseParam(onApplicationLaunched.playerController.ur_id, orderId, AccountManager.getInstance().PlatformId, GooglePlayPurchaser.base64EncodedPublicKey, purchaseSignature, purchaseData)));
        }
        );
        SheduleTask(newTask);
    }

    public void StartRewardLogical(string oid, string pSignature, string pData)
    {
        if (!string.IsNullOrEmpty(oid) && !string.IsNullOrEmpty(pData) && !string.IsNullOrEmpty(pSignature))
        {
            orderId = oid;
            purchaseData = pData;
            purchaseSignature = pSignature;
            ConnectRewardServer();
        }
    }

	private void ConnectRewardServer()
	{
		Task newTask = new Task (() => {
			// RewardMessage stays registered until onDismissBtn removes it.
			TALVENONetController.netCtrlInstance.RegisterRespondMethod(new TALVENONetController.RespondEnd(RewardMessage));
			onApplicationLaunched.networkEngine.httpEngine.sendHttpRequest(RequestFactory.instanceHttpRequest(RequestType.ANDROID_PURCHASE, new AndroidPurchaseParam(onApplicationLaunched.playerController.ur_id, orderId, AccountManager.getInstance().PlatformId, GooglePlayPurchaser.base64EncodedPublicKey, purchaseSignature, purchaseData)));
		}
		);
		SheduleTask (newTask);
	}

	public void StartPurchaseLogical(string oid, string pSignature, string pData)
	{
        //for contact server after android billing api evoke

		if (!string.IsNullOrEmpty(oid) && !string.IsNullOrEmpty(pData) && !string.IsNullOrEmpty(pSignature))
        {
            orderId = oid;
            purchaseData = pData;
            purchaseSignature = pSignature;
            
            ConnectServer();
            // Hides the connecting view right after queuing; the queued closure shows it again on
            // a first attempt when Update runs it.
            Conntecting.HiddenView();
        }
	}

    /// <summary>
    /// Same as the three-argument overload, but also records pAmazonUserId, which is not checked
    /// for emptiness.
    /// </summary>
    public void StartPurchaseLogical(string oid, string pSignature, string pData, string pAmazonUserId)
    {
        //for contact server after android billing api evoke
        if (!string.IsNullOrEmpty(oid) && !string.IsNullOrEmpty(pData) && !string.IsNullOrEmpty(pSignature))
        {
            orderId = oid;
            purchaseData = pData;
            purchaseSignature = pSignature;
            amazonUserId = pAmazonUserId;

            ConnectServer();
            Conntecting.HiddenView();
        }
    }


	/// <summary>
	/// Acts only on the exact string "logout". Game data is saved only when the loaded level is
	/// "Game"; then the app pauses, quits and calls the native exit.
	/// </summary>
	public void LogoutAndExit(string str)
	{
		if (str == "logout")
		{
			if(EmptyLoad.str_LoadedLevelName == "Game")
			{
				onApplicationLaunched.SaveData(false);
			}
			onApplicationLaunched.OnPause(false);		
			Application.Quit();
			Android_Native_Interface.Exit(0);
		}
	}

	public void OverSendMessage()
	{
		// Setting 31 makes the next error response skip further retries and show the failure alert
		// at once.
		ConnectNum = 31;
	}

	private void ConnectServer()
	{
		// Set when the request is queued. The closure reads orderId, the signature and the data
		// only when it runs, so a Start call made before the next Update changes what is sent.
		myPurchaseId = orderId;

		Task newTask = new Task (() => {
			// Registered again on every attempt, including retries started by Invoke;
			// SendBuyMessage removes it at the start of each response.
			TALVENONetController.netCtrlInstance.RegisterRespondMethod(new TALVENONetController.RespondEnd(SendBuyMessage));
            // Order ids that contain "off" anywhere, such as "stone_off_01", go out as
            // LIMITED_TIME_PURCHASE. All others go out as ANDROID_PURCHASE, with the same
            // parameters.
            if(orderId.Contains("off"))
            {
                Debug.LogError("limited time purchase");
                onApplicationLaunched.networkEngine.httpEngine.sendHttpRequest(RequestFactory.instanceHttpRequest(RequestType.LIMITED_TIME_PURCHASE, new AndroidPurchaseParam(onApplicationLaunched.playerController.ur_id, orderId, AccountManager.getInstance().PlatformId, GooglePlayPurchaser.base64EncodedPublicKey, purchaseSignature, purchaseData)));
            }
            else
            {
                onApplicationLaunched.networkEngine.httpEngine.sendHttpRequest(RequestFactory.instanceHttpRequest(RequestType.ANDROID_PURCHASE, new AndroidPurchaseParam(onApplicationLaunched.playerController.ur_id, orderId, AccountManager.getInstance().PlatformId, GooglePlayPurchaser.base64EncodedPublicKey, purchaseSignature, purchaseData)));
                Debug.LogError("BuyStone.purchaseComplete " + PlayerPrefs.GetString("purchaseComplete"));

            }
			// Retries leave the connecting view as it is.
			if (ConnectNum == 0) {
				Conntecting.bChangeMessageContent = true;
				Conntecting.ShowView (2036);
			}
		}
		);
		SheduleTask (newTask);
	}

	public void ConnectDugMode()
	{

	}

	/// <summary>
	/// Shows one alert for any reward reply; obj is not read.
	/// </summary>
	private void RewardMessage(System.Object obj)
	{
		string str = StringsController.GetString (2234);
		string[] confirmButton = null;
		confirmButton = new string[2]{str, StringsController.GetString (22)};
		
		TALVENOAlertView alertView = TALVENOAlertView.CreateAlertView (2, confirmButton);
		
		alertView.myAlertViewBehaviour += onDismissBtn;

		alertView.showView ();
		
		Conntecting.HiddenView ();
	}

	private void onDismissBtn (MDAlertBehaviour ab, MDBaseAlertView alertView)
	{
		if (ab == MDAlertBehaviour.CLICK_OK) {
			Conntecting.HiddenView ();
			alertView.hiddenView ();
		}else if(ab == MDAlertBehaviour.VIEW_DID_HIDDEN){
			Conntecting.HiddenView ();
			Destroy(alertView.gameObject);
		}
		// Runs for every alert behaviour, not only OK or hide, so a later reward reply is handled
		// only after a new ConnectRewardServer call.
		TALVENONetController.netCtrlInstance.DeleteRespondEventMethod(new TALVENONetController.RespondEnd(RewardMessage));
	}

	private void SendBuyMessage(System.Object obj)
	{
		// Removed before any branch, so each registration handles one response. The new delegate
		// matches the registered one because delegate equality compares target and method.
		TALVENONetController.netCtrlInstance.DeleteRespondEventMethod(new TALVENONetController.RespondEnd(SendBuyMessage));
		// On other platforms the response is dropped after deregistration: there is no retry, no
		// alert, and ConnectNum is unchanged.
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor)
		{
			Cash91Response response = obj as Cash91Response;
			ExceptionResponse exceptionResponse = obj as ExceptionResponse;

			// Starting from 0, error responses 1 to 30 each schedule a retry, and the 31st shows
			// the failure alert.
			ConnectNum ++;

			Debug.LogError ("buying shit 1");
			if (response != null)
			{
				Debug.LogError ("buying shit 2");
				if (response.status == Response.ERROR)
				{
					Debug.LogError ("buying shit 3");
					if (ConnectNum > 30)
					{
						//购买失败

						Debug.LogError ("buying shit 4");

						Conntecting.HiddenView ();
						// Reset so the next purchase counts as a first attempt and shows the
						// connecting view again.
						ConnectNum = 0;
						orderId = string.Empty;
						
						string str = StringsController.GetString (2028);
						string[] confirmButton = null;
						confirmButton = new string[2]{str, StringsController.GetString (22)};
						
						TALVENOAlertView alertView = TALVENOAlertView.CreateAlertView (1, confirmButton);
						
						alertView.myAlertViewBehaviour += onBtnOk;
						
						alertView.showView ();
					}
					else
					{
					
						Debug.LogError ("buying shit 4");


						// Unity's Invoke calls the private ConnectServer by name after two
						// seconds, which queues a fresh request built from the current fields.
						Invoke ("ConnectServer", 2);
					}
				}
				else
				{

					Debug.LogError ("buying shit 5");
					Conntecting.HiddenView ();
					if (ConnectNum >= 0)
					{

						Debug.LogError ("buying shit 6");

						Conntecting.HiddenView ();

						string str = null;
						string[] confirmButton = null;
						
						// A non-null data.p appends a second string to the success message.
						if (response.data.p != null)
						{
							Debug.LogError ("buying shit 7");

							str =  StringsController.GetString (2027) + StringsController.GetString (2037);
							confirmButton = new string[2]{str, StringsController.GetString (22)};
						}
						else
						{

							Debug.LogError ("buying shit 8");

							str =  StringsController.GetString (2027);
							confirmButton = new string[2]{str, StringsController.GetString (22)};
						}
						
						// This alert is created with 2, the value onBtnOk checks on alertTag; the
						// failure alert uses 1.
						TALVENOAlertView alertView = TALVENOAlertView.CreateAlertView (2, confirmButton);					
						SQYUIPlayer.playerInstanse.freshPlayerInfo ();
						alertView.myAlertViewBehaviour += onBtnOk;					
						alertView.showView ();						
					}

					// ConnectNum returns to 0 on success only when the reply carries a non-empty
					// tid.
					if (response.data != null && ! string.IsNullOrEmpty (response.data.tid))
					{
						Debug.LogError ("buying shit 10");

						Conntecting.HiddenView ();
						ConnectNum = 0;
					}
				}
			}
			else if (exceptionResponse != null)
			{
				Debug.LogError ("buying shit 11");

				// An ExceptionResponse ends the attempt with no retry and no alert; other object
				// types fall through without any action.
				Conntecting.HiddenView ();
				ConnectNum = 0;
			}
		}
	}

	private void onBtnOk (MDAlertBehaviour ab, MDBaseAlertView alertView)
	{
		int alertTag = alertView.alertTag;
		if (ab == MDAlertBehaviour.CLICK_OK) {
			alertView.hiddenView ();
			// Only alerts whose alertTag is 2 refresh the stone shop, show the connecting view and
			// request VIP info. For other alerts, OK only hides the view, and the later hidden
			// event destroys its GameObject.
			if (alertTag == 2)
			{
				if (TALVENOPart3Controller.part3Instance != null)
				{
					TALVENOPart3Controller.part3Instance.FreshStoneShopOnSale ();
				}
				Conntecting.ShowView (2036);
				onApplicationLaunched.networkEngine.httpEngine.sendHttpRequest (RequestFactory.instanceHttpRequest (RequestType.GET_VIP_INFO, new ShopMenuParam (onApplicationLaunched.playerController.ur_id)));
			}
		}else if(ab == MDAlertBehaviour.VIEW_DID_HIDDEN){
			Destroy(alertView.gameObject);
		}
	}
}
