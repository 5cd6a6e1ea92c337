/*
 * Drives the gem shop screen. It lists offers from a ShopOnSaleResponse with a tapjoy entry pinned
 * at index 0. When a row is tapped, buy starts a purchase through native Android calls. The
 * platform's purchase callbacks are turned into BuyStone purchase requests. Receipts that arrive
 * through the IAPDelegate interface are sent to the server for checking, with failed checks
 * retried up to 15 times; on success the offer is marked as bought, the list is rebuilt and an
 * analytics event is posted. Views must come from CreateView, because init registers the view as
 * the receipt delegate and hooks row taps. buy records curTag, productID and zenrerixProductId,
 * and the later callbacks and responses read them.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;
using System;

/// <summary>
/// Target for deserializing the JSON half of a store purchase callback; only productId and
/// purchaseToken are read below.
/// </summary>
internal class AndroidIAPPurchaseResponse
{
		public string orderId;
		public string packageName;
		public string productId;
		public string purchaseTime;
		public string purchaseState;
		public string developerPayload;
		public string purchaseToken;
}

public class QQShopBuyStoneView : MonoBehaviour, IAPDelegate
{
		//meta data for google play
		private const int GOOGLE_PLAY_PURCHASE_STATE_ERROR = 4097;
		private const int GOOGLE_PLAY_PURCHASE_STATE_SUCCESS = 4098;
		private const int DEFAULT_VALUE = -1;
		public ScrollList buyStoneList;
		private string amazonUserId;
		private List<ItemOnSale> lstItemOnSale = new List<ItemOnSale> ();
		private Vector3 v3_InLocalPos = new Vector3 (0, 0, -0.3f);//btns_company2
        
		/// <summary>
		/// Index into lstItemOnSale of the last row sent to buy. It stays -1 until buy runs, and
		/// the receipt responses use it to update that row.
		/// </summary>
		private int curTag = -1;
		/// <summary>
		/// Product id of the last purchase started with a pid. While it is non-null, the data
		/// callbacks send analytics events for it.
		/// </summary>
		private string zenrerixProductId;
		private int mPurchasedProductId = -1;
		/// <summary>
		/// Separator for the two-part strings that the native purchase callbacks deliver.
		/// </summary>
		private string[] stringSeparators = new string[1] { "[SPLIT]" };
		private ShopOnSaleResponse mSOSResp;
		/// <summary>
		/// Set once a server list has been shown; the 4112 branch rebuilds rows only after that.
		/// </summary>
		private bool bHasUIReady;
		private int productID;
		private string mPurchaseSignature;
		/// <summary>
		/// Number of retries made for the current receipt check; it is reset in
		/// didCompleteWithRecepit.
		/// </summary>
		private int mRetryCount;

		void Start ()
		{
				name = "QQShopBuyStoneView";
				// Stored receipts are replayed only when no help is due and a delegate is
				// registered; receipts and product ids are paired by position.
				if (!TALVENOHelpManager.self.needShowHelp ()) {
						TALVENODataManager data = TALVENODataManager.getInstance ();
						if (data.lstProductID.Count > 0 && data.lstRecepit.Count > 0 && IOSInterface.self._iapDelegate != null) {
								for (int i = 0; i < data.lstProductID.Count; i++) {
										IOSInterface.self._iapDelegate.didCompleteWithRecepit (data.lstRecepit [i], data.lstProductID [i]);
								}
						}
				}
		}

		private void refreshUIWithVip ()
		{
		}

		private void init ()
		{
				// Makes this view the target of iOS receipt callbacks, including the replay in
				// Start. Each call also adds one more onShopCoin handler.
				IOSInterface.self._iapDelegate = this;
				buyStoneList.myOnTapDeletate += onShopCoin;
		}

		public void updateUIWithRespone (ShopOnSaleResponse osResp)
		{
				// Marks the UI as ready, which enables the list rebuild in the 4112 error branch
				// of ResponseCompleteRecepitProduct.
				bHasUIReady = true;
				lstItemOnSale.Clear ();
				mSOSResp = osResp;
				//about bidden the tapJoy
				ItemOnSale tapjoy = new ItemOnSale ();
				// The tapjoy entry always sits at index 0, ahead of the server offers, so a server
				// offer's row index is one more than its place among the kept offers.
				tapjoy.setTapJoy ();
				lstItemOnSale.Add (tapjoy);

				//tapjoy is fix in position 0
				for (int i = 0; i < osResp.data.Length; i++) {
						ItemOnSale cell = osResp.data [i];				
						// Skips first-purchase offers (t 2) already bought (times not zero) and
						// any offer whose s is zero or below.
						if ((cell.t == 2 && cell.times != 0) || cell.s <= 0) {
								continue;
						} else {
								lstItemOnSale.Add (cell);
						}
				}
				updateScrollView ();
				refreshUIWithVip ();
		}

		private void updateScrollView ()
		{
				// Clears the scroll list and builds a fresh cell for every offer, placing cell i
				// at GetPos(i). This keeps row order equal to list order, which buy relies on when
				// it indexes by tag.
				buyStoneList.AllReset ();
				for (int i = 0; i < lstItemOnSale.Count; i++) {
						QQShopBuyStoneCells cell = QQShopBuyStoneCells.CreateCell ();
						cell.updateUIWithShopCell (lstItemOnSale [i]);

						buyStoneList.AddScrollItem (cell.gameObject);
						cell.transform.position = buyStoneList.GetPos (i);
				}
				buyStoneList.UpdateHeight (true);
		}

		private void onShopCoin (int tag)
		{
				buy (tag);
		}

		public void GoogleServicePurchaseErrorCallback (string note)
		{
				didFailedBuyProduct ();
		}

		public void GoogleServicePurchaseSignatureCallback (string signature)
		{
				mPurchaseSignature = signature;
		}

		/// <summary>
		/// Expects exactly two parts. The first is the product argument and the second the payload;
		/// the signature argument is passed as "NONE". Any other shape starts no purchase and shows
		/// no error.
		/// </summary>
		public void GTokenPurchaseDataCallback (string response)
		{
				string[] purchaseResponse = null;

				if (response != null) {
						purchaseResponse = response.Split (stringSeparators, System.StringSplitOptions.None);
				}

				if (purchaseResponse != null && purchaseResponse.Length == 2) {
						BuyStone.Instance.Init ();
						BuyStone.Instance.StartPurchaseLogical (purchaseResponse [0], "NONE", purchaseResponse [1]);
				}
				if (zenrerixProductId != null) {
						Apsalar.SendEvent ("GTOKEN_PURCHASE:" + zenrerixProductId);
				}
		}

		public void onTajoyRewardCallback (string gemNum)
		{
				if (gemNum != null) {
						try {
								int i = Convert.ToInt32 (gemNum);
								BuyStone.Instance.Init ();
								// Builds the order id from the prefix, the player id and the local
								// time to the millisecond; player 42 gives "tapjoy-42-" followed
								// by the MMddyyyyHHmmssfff stamp.
								string newOrderId = prefix + onApplicationLaunched.playerController.ur_id + "-" + System.DateTime.Now.ToString ("MMddyyyyHHmmssfff");
								// Wraps the order id and gemNum in the fixed JSON pieces below;
								// gemNum goes in unquoted, as the numeric tapjoy_gems value.
								string purchaseResponse = part1 + newOrderId + part2 + gemNum + part3;
								BuyStone.Instance.StartTapJoyRewardLogical (newOrderId, "fakeSignature", purchaseResponse);
						} catch (Exception) {
						}
						
				}
		}

		private static string prefix = "tapjoy-";
		private static string part1 = @"{""orderId"":""";
		private static string part2 = @""",""packageName"":""com.pangeamobile.dragontactics.prod"",""productId"":""dragongem_tapjoy_1"",""purchaseTime"":1428208664010,""purchaseState"":0,""purchaseToken"":""33333"",""tapjoy_gems"":";
		private static string part3 = @"}";

		/// <summary>
		/// Handled the same way as GTokenPurchaseDataCallback, except for the analytics event name.
		/// </summary>
		public void CypayPurchaseDataCallback (string response)
		{
				string[] purchaseResponse = null;

				if (response != null) {
						purchaseResponse = response.Split (stringSeparators, System.StringSplitOptions.None);
				}

				if (purchaseResponse != null && purchaseResponse.Length == 2) {
						BuyStone.Instance.Init ();
						BuyStone.Instance.StartPurchaseLogical (purchaseResponse [0], "NONE", purchaseResponse [1]);
				}
				if (zenrerixProductId != null) {
						Apsalar.SendEvent ("CYPAY_PURCHASE:" + zenrerixProductId);
				}	
		}

		public void CypayPurchaseDataErrorCallback (string response)
		{
				didFailedBuyProduct ();
		}

		/// <summary>
		/// Maps known product ids to their price strings; an unknown or null id gives null, which
		/// switches the analytics call below to the event without a price.
		/// </summary>
		private string getPrice (string id)
		{
				if (id == null) {
						return null;
				}
				if (id.Equals ("dragongem_starter_99"))
						return "0.99";
				else if (id.Equals ("dragongem_499"))
						return "4.99";
				else if (id.Equals ("dragongem_999"))
						return "9.99";
				else if (id.Equals ("dragongem_2299"))
						return "22.99";
				else if (id.Equals ("dragongem_4999"))
						return "49.99";
				else if (id.Equals ("dragongem_9999"))
						return "99.99";
				else
						return null;
		}

		public void GoogleServicePurchaseDataCallback (string response)
		{
				string[] purchaseResponse = null;

				if (response != null) {
						purchaseResponse = response.Split (stringSeparators, System.StringSplitOptions.None);
				}

				if (purchaseResponse != null && purchaseResponse.Length == 2) {
						// The second part is parsed as purchase JSON. The purchase goes ahead only
						// if it parses and has a purchaseToken; the first part is passed as the
						// second argument to StartPurchaseLogical.
						AndroidIAPPurchaseResponse resp = JsonReader.Deserialize<AndroidIAPPurchaseResponse> (purchaseResponse [1]);
						if (resp != null && resp.purchaseToken != null) {
								BuyStone.Instance.Init ();
								BuyStone.Instance.StartPurchaseLogical (resp.productId, purchaseResponse [0], purchaseResponse [1]);
								if (zenrerixProductId != null) {
										// The revenue amounts are the getPrice prices in cents, so
										// dragongem_499 sends 499 here and "4.99" below.
										if (zenrerixProductId == "dragongem_starter_99") {
												Adjust.trackRevenue (99, "ADJUST_EVENT_TOKEN_STARTER");
										} else if (zenrerixProductId == "dragongem_499") {
												Adjust.trackRevenue (499, "ADJUST_EVENT_TOKEN_MID");
										} else if (zenrerixProductId == "dragongem_999") {
												Adjust.trackRevenue (999, "ADJUST_EVENT_TOKEN_MID");
										} else if (zenrerixProductId == "dragongem_2299") {
												Adjust.trackRevenue (2299, "ADJUST_EVENT_TOKEN_2299");
										} else if (zenrerixProductId == "dragongem_4999") {
												Adjust.trackRevenue (4999, "ADJUST_EVENT_TOKEN_4999");
										} else if (zenrerixProductId == "dragongem_9999") {
												Adjust.trackRevenue (9999, "ADJUST_EVENT_TOKEN_9999");
										}
										Apsalar.SendEvent ("GOOGLE_PURCHASE:" + zenrerixProductId);
										string price = getPrice (zenrerixProductId);
										if (price == null) {
												GooglePlusAccountManager.doSendZenrerixEvent (GooglePlusAccountManager.ZENRERIX_EVENTS.DT_TAP_BUY_PACKAGE + "-" + zenrerixProductId);
										} else {
												GooglePlusAccountManager.doSendIAPZenrerixEvent (GooglePlusAccountManager.ZENRERIX_EVENTS.DT_TAP_BUY_PACKAGE, "1", price);
										}
								}
						} else {
								didFailedBuyProduct ();
						}
				} else {
						// A malformed callback also clears the signature saved by
						// GoogleServicePurchaseSignatureCallback before the failure alert is
						// shown.
						mPurchaseSignature = null;
						didFailedBuyProduct ();
				}
		}

		private void onGetUserIdResponseEvent (string userid)
		{
				amazonUserId = userid;
		}

		private enum BtnTags
		{
				TagBtnshop0 = 0,
				TagBtnshop1,
				TagBtnshop2,
				TagBtnshop3,
				TagBtnshop4
		}

		private void buy (int tag)
		{
				// The tag is used directly as a list index, so it must match row order from
				// updateScrollView. The tapjoy row opens the offer through the current activity
				// and stops there.
				ItemOnSale cell = lstItemOnSale [tag];
				if (cell != null) {
						if (cell.mIsTapJoy) {
								AndroidJavaClass unityActivityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
								AndroidJavaObject activityObj = unityActivityClass.GetStatic<AndroidJavaObject> ("currentActivity");
								activityObj.Call ("onShowTapJoy");
								return;
						}
				}
				// Recorded before any store call, so that the later callbacks and receipt
				// responses know which row and product were bought.
				curTag = tag;
				productID = cell.id;
				// With a pid, the store purchase is started through the activity. The platform
				// branch below still runs after this call.
				if (cell.pid != null) {
						AndroidJavaClass unityActivityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
						AndroidJavaObject activityObj = unityActivityClass.GetStatic<AndroidJavaObject> ("currentActivity");
						zenrerixProductId = cell.pid;
						activityObj.Call ("onBuyDragonGemsOfferButtonClicked", cell.pid, GooglePlayPurchaser.base64EncodedPublicKey);
				}
		
				// Android builds and the macOS editor open the native pay view; every other
				// platform only shows alert string 126.
				if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.OSXEditor) {//android平台
						int platformID = AccountManager.getInstance ().PlatformId;
						// Platform 8 opens the pay view only when the current server has a
						// non-empty cb, which is passed as the last argument.
						if (platformID == 8) {//9377
								PartitionServer server = PartitionServerController.getInstance ().curServer;
								if (server != null && !string.IsNullOrEmpty (server.cb)) {
										//(int serverId, string playerId, string playerAccount, string playerLevel, string serverName, string payCoins, string payCurrency, string payAmount, string cb)
										Android_Native_Interface.showPayView (int.Parse (PartitionServerController.getInstance ().curServer.id), 
	                                                                 onApplicationLaunched.playerController.ur_id.ToString (),
	                                                                 onApplicationLaunched.playerController.ur_name,
	                                                                 onApplicationLaunched.playerController.ur_level.ToString (),
	                                                                 PartitionServerController.getInstance ().curServer.name,
	                                                                 cell.m.ToString (),
	                                                                 cell.stone.ToString (),
	                                                                 cell.m.ToString (),
	                                                                 server.cb);
								}
						} else if (platformID == 7 || platformID == 9 || platformID == 16 
	                           || platformID == 12 || platformID == 15
	                           || platformID == 11 || platformID == 17 || platformID == 18
	                           || platformID == 13 || platformID == 19
	                           || platformID == 10 || platformID == 21
	                           || platformID == 20
	                           || platformID == 22 || platformID == 23 || platformID == 24) {//360 ,UC,百度
								// The listed platform ids use the eight-argument pay view, without
								// cb; cell.m is passed as both the first and third amount.
								Android_Native_Interface.showPayView (int.Parse (PartitionServerController.getInstance ().curServer.id), 
	                                                                 onApplicationLaunched.playerController.ur_id.ToString (),
	                                                                 onApplicationLaunched.playerController.ur_name,
	                                                                 onApplicationLaunched.playerController.ur_level.ToString (),
	                                                                 PartitionServerController.getInstance ().curServer.name,
	                                                                 cell.m.ToString (),
	                                                                 cell.stone.ToString (),
	                                                                 cell.m.ToString ());
						}
				} else {
						ShowNetworkError.showAlert (StringsController.GetString (126));
				}
		
				TALVENO.Log ("MagicDragonStone" + productID);
		}

		/// <summary>
		/// Price comes from the row at curTag, or -1 if curTag is out of range. It is sent in
		/// cents, so m 5 posts 500. The transaction id is only logged.
		/// </summary>
		private void postAnalyticsToTGA ()
		{
				double price = -1;
				if (curTag >= 0 && curTag < lstItemOnSale.Count) {
						ItemOnSale cell = lstItemOnSale [curTag];			
						price = cell.m;
				}
		
				string transactionID = (onApplicationLaunched.playerController.ur_id + productID) + PartitionServerController.getInstance ().curServer.name + AdjustLocalTime.getServerUnixTimeNow ();
				string itemType = PartitionServerController.getInstance ().curServer.name + onApplicationLaunched.playerController.ur_id + productID;
				GA.API.Business.NewEvent ("AVirtualCurrency:" + itemType, "USD", (int)(price * 100));
				GeneralDebugger.ConsoleDebug ("Purchase is OK, item infor = " + transactionID);
		}
	
		private void AlertViewBehaviour (MDAlertBehaviour ab, MDBaseAlertView alertView)
		{
				// OK and cancel only hide the alert; the gameObject is destroyed once the view
				// reports it is hidden.
				switch (ab) {
				case MDAlertBehaviour.CLICK_OK: {
								alertView.hiddenView ();
						}
						break;
				case MDAlertBehaviour.CLICK_CANCEL: {
								alertView.hiddenView ();
						}
						break;
				case MDAlertBehaviour.VIEW_DID_HIDDEN: {
								UnityEngine.Object.Destroy (alertView.gameObject);
						}
						break;
				}
		}
		//IOS In app purchase
		public void didCompleteWithRecepit (string recepit, string productID)
		{
				TALVENO.Log ("didCompleteWithRecepit");
				// Each new receipt starts with a fresh budget of 15 retries.
				mRetryCount = 0;
				// Product ids that contain "off" are checked as limited-time purchases, each with
				// its own handler.
				if (!productID.Contains ("off")) {
						TALVENONetController.netCtrlInstance.RegisterRespondMethod (ResponseCompleteRecepitProduct);
						TALVENONetController.netCtrlInstance.RequestCheckProductWithRecepit (recepit, productID);
				} else {
						TALVENONetController.netCtrlInstance.RegisterRespondMethod (ResponseCompleteReceiptLimitedTimeProduct);
						TALVENONetController.netCtrlInstance.RequestCheckLimitedTimePurchaseWithRecepit (recepit, productID);
				}
		}

		public void didFailedBuyProduct ()
		{
				TALVENO.Log ("did failed buy product ....");
				TALVENOAlertView alertView;
				// Shows alert type 5 with string 1144 and hides the connecting indicator.
				alertView = TALVENOAlertView.CreateAlertView (5, TALVENO.YEStrings (1144, 1050));
				alertView.myAlertViewBehaviour += this.AlertViewBehaviour;
				alertView.showView ();
				Conntecting.HiddenView ();
		}

		public void didReceivedProducts ()
		{
				
		}

		//共鸣心石购买的回调
		private void ResponseCompleteReceiptLimitedTimeProduct (object obj)
		{
				// The handler removes itself first, so each response is handled once; every retry
				// path registers it again before resending.
				TALVENONetController.netCtrlInstance.DeleteRespondEventMethod (ResponseCompleteReceiptLimitedTimeProduct);
				Conntecting.HiddenView ();
				LimitedTimePurchaseResponse cashResp = obj as LimitedTimePurchaseResponse;
				ExceptionResponse ep = obj as ExceptionResponse;
				SQYUIPlayer.playerInstanse.freshPlayerInfo ();
				if (cashResp != null) {
						if (cashResp.status == Response.ERROR) {
								// Error 4112 shows its alert at once and is never retried.
								if (cashResp.errorCode == 4112) {
										TALVENOAlertView alertView;
										alertView = TALVENOAlertView.CreateAlertView (2, TALVENO.YEStrings (cashResp.errorCode, 1050));
										alertView.myAlertViewBehaviour += this.AlertViewBehaviour;
										alertView.showView ();
								} else {
										// Other server errors resend the same request while fewer
										// than 15 retries have been made, then fall back to an
										// alert.
										if (mRetryCount < 15) {
												TALVENONetController.netCtrlInstance.RegisterRespondMethod (ResponseCompleteReceiptLimitedTimeProduct);
												TALVENONetController.netCtrlInstance.RetryWithRequest (cashResp.request);
												mRetryCount++;
												Conntecting.ShowView (2036);
										} else {
												TALVENOAlertView alertView;
												alertView = TALVENOAlertView.CreateAlertView (2, TALVENO.YEStrings (cashResp.errorCode, 1050));
												alertView.myAlertViewBehaviour += this.AlertViewBehaviour;
												alertView.showView ();
										}
								}
						} else {
								// A non-error response shows the success alert; unlike the regular
								// receipt handler, it leaves the offer list unchanged.
								TALVENOAlertView alertView;
								alertView = TALVENOAlertView.CreateAlertView (3, TALVENO.YEStrings (1143, 1050));
								alertView.myAlertViewBehaviour += this.AlertViewBehaviour;
								alertView.showView ();
						}
				} else if (ep != null) {
						// Exception responses use the same retry budget, resending retryRequest
						// instead of request.
						if (mRetryCount < 15) {
								TALVENONetController.netCtrlInstance.RegisterRespondMethod (ResponseCompleteReceiptLimitedTimeProduct);
								TALVENONetController.netCtrlInstance.RetryWithRequest (ep.retryRequest);
								mRetryCount++;
								Conntecting.ShowView (2036);
						} else {
								TALVENOAlertView alertView;
								alertView = TALVENOAlertView.CreateAlertView (4, TALVENO.YEStrings (ep.exception, 1050));
								alertView.myAlertViewBehaviour += this.AlertViewBehaviour;
								alertView.showView ();
						}
				}
		}
		
		//非限时心石购买的回调
		private void ResponseCompleteRecepitProduct (object obj)
		{
				// Same flow as the limited-time handler, but it also updates the offer list and
				// posts analytics.
				TALVENONetController.netCtrlInstance.DeleteRespondEventMethod (ResponseCompleteRecepitProduct);
				Conntecting.HiddenView ();
				CashToAppStoneResponse cashResp = obj as CashToAppStoneResponse;
				ExceptionResponse ep = obj as ExceptionResponse;
				SQYUIPlayer.playerInstanse.freshPlayerInfo ();
				if (cashResp != null) {
						if (cashResp.status == Response.ERROR) {
								if (cashResp.errorCode == 4112) {
										TALVENOAlertView alertView;
										alertView = TALVENOAlertView.CreateAlertView (2, TALVENO.YEStrings (cashResp.errorCode, 1050));
										alertView.myAlertViewBehaviour += this.AlertViewBehaviour;
										alertView.showView ();
										// On 4112, once the UI is ready, the tapped row is removed
										// if its offer id is 1, and the list is rebuilt.
										if (bHasUIReady) {
												if (curTag >= 0 && curTag < lstItemOnSale.Count) {
														ItemOnSale cell = lstItemOnSale [curTag];
														if (cell.id == 1) {
																lstItemOnSale.RemoveAt (curTag);
														}
												}
												updateScrollView ();
										}
								} else {
										if (mRetryCount < 15) {
												TALVENONetController.netCtrlInstance.RegisterRespondMethod (ResponseCompleteRecepitProduct);
												TALVENONetController.netCtrlInstance.RetryWithRequest (cashResp.request);
												mRetryCount++;
												Conntecting.ShowView (2036);
										} else {
												TALVENOAlertView alertView;
												alertView = TALVENOAlertView.CreateAlertView (2, TALVENO.YEStrings (cashResp.errorCode, 1050));
												alertView.myAlertViewBehaviour += this.AlertViewBehaviour;
												alertView.showView ();
										}
								}
						} else {
								TALVENOAlertView alertView;
								alertView = TALVENOAlertView.CreateAlertView (3, TALVENO.YEStrings (1143, 1050));
								alertView.myAlertViewBehaviour += this.AlertViewBehaviour;
								alertView.showView ();
								// After a successful purchase started from a row, that offer's
								// times is raised and an offer with id 1 is removed. Without a
								// tapped row (curTag -1), the OnSale countdown is stopped instead.
								if (curTag != -1) {
										ItemOnSale cell = lstItemOnSale [curTag];
										cell.times++;
										if (cell.id == 1) {
												lstItemOnSale.RemoveAt (curTag);
										}
								} else {
										OnSale.getInstance ().stopCounting ();
								}

								// Rebuilds the rows before posting analytics; postAnalyticsToTGA
								// reads the row at curTag, which may now be a different offer
								// after the removal.
								updateScrollView ();
								postAnalyticsToTGA ();
						}
				} else if (ep != null) {
						if (mRetryCount < 15) {
								TALVENONetController.netCtrlInstance.RegisterRespondMethod (ResponseCompleteRecepitProduct);
								TALVENONetController.netCtrlInstance.RetryWithRequest (ep.retryRequest);
								mRetryCount++;
								Conntecting.ShowView (2036);
						} else {
								TALVENOAlertView alertView;
								alertView = TALVENOAlertView.CreateAlertView (4, TALVENO.YEStrings (ep.exception, 1050));
								alertView.myAlertViewBehaviour += this.AlertViewBehaviour;
								alertView.showView ();
						}
				}
		}

		public static QQShopBuyStoneView CreateView ()
		{
				// Creating views through this method guarantees that init has run, so receipt
				// callbacks and row taps reach this instance.
				GameObject prefab = EmptyLoad.CreateObj (PrefabLoader.getPrefab ("Pack/XQ/XQShopBuyView", LoadType.GAMEOBJECT));
				QQShopBuyStoneView view = prefab.GetComponent<QQShopBuyStoneView> ();
				view.init ();
				return view;
		}
}
