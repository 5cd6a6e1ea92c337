/*
 * Starts a purchase through a native store function and then confirms the order with the game
 * server, retrying on errors. PlayerBuyStone builds an order string and passes it, with the price,
 * a server code, the item name and the player id, to the native BuyStone; it also keeps the string
 * in orderStr. SendMessageBuy queues a PURCHASE request for that string, and Update runs the
 * queued closures one per frame. BuyMessage handles each reply: it retries every two seconds until
 * ConnectNum passes 30, then shows a success or failure alert.
 */
using UnityEngine;
using System.Collections;
using messages;
using CandyWorld;
using System.Collections.Generic;
using System;
using System.Runtime.InteropServices;
using MiniJSON;
public class BuyStonekuaiyong : MonoBehaviour {
		
	public static BuyStonekuaiyong Instance;
	
	/// <summary>
	/// Responses counted for the current order. A value of 0 means a first attempt, and above 30
	/// retrying stops.
	/// </summary>
	private int ConnectNum;
	
	/// <summary>
	/// Bound with "__Internal", so the function comes from native code linked into the player
	/// itself, as Unity uses for iOS plugins.
	/// </summary>
	[DllImport ("__Internal")]
	private static extern void BuyStone(string OrderStr,float price,string gamesver,string BuyName,int playerID);

	private Queue<Task> TaskQueue = new Queue<Task>();
	private System.Object _queueLock = new System.Object();
	void SheduleTask(Task newTask)
	{
		lock (_queueLock)
		{
			TaskQueue.Enqueue(newTask);
		}
	}
	/// <summary>
	/// Runs one closure per frame while holding the lock.
	/// </summary>
	void Update()
	{
		lock (_queueLock)
		{
			if (TaskQueue.Count > 0)
			{ 
				TaskQueue.Dequeue()();
			}
		}
	}
	
	/// <summary>
	/// Filled by PlayerBuyStone and read by SendMessageBuy's closure when it runs; cleared once the
	/// server gives a final answer.
	/// </summary>
	private string orderStr=string.Empty;
	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
	}

	public void DeleteMe()
	{
		Destroy(gameObject);
	}

	public void PlayerBuyStone(float prices,string BuyName)
	{
		print ("====================kuaiyong 13");
		int playerID=onApplicationLaunched.playerController.ur_id;
		long nowSeconds = DateHelper.DateTimeToUnixTimeStamp(AdjustLocalTime.getServerTimeNow());
		System.Random random1=new System.Random();
		int[] RanNo=new int[4];
		for(int i=0;i<4;i++)
		{
			// Random.Next excludes its upper bound, so each digit is 0 to 8.
			RanNo[i]=random1.Next(0,9);
		}
		Debug.Log("====================jiage "+prices.ToString());
		//---------------------------判断服务器分区-------------------------
		int ServerIndex=0;
		// Server ids 1 to 5 map to 14 to 18 and id 6 maps to 24. Any other id leaves ServerIndex
		// at 0.
		switch (Convert.ToInt32(PartitionServerController.getInstance().curServer.id)) {
		case 1:
			ServerIndex=14;
			break;
		case 2:
			ServerIndex=15;
			break;
		case 3:
			ServerIndex=16;
			break;
		case 4:
			ServerIndex=17;
			break;
		case 5:
			ServerIndex=18;
			break;
		case 6:
			ServerIndex=24;
			break;
		}
		//---------------------------------------------------------------
		string str = playerID.ToString()+nowSeconds.ToString()+RanNo[0].ToString()+RanNo[1].ToString()+RanNo[2].ToString()+RanNo[3].ToString();
		// For example, player 57 at 1000 seconds with digits 3, 0, 8, 1 gives "5710003081". The
		// same string goes to the native store and to orderStr for the server check.
		BuyStone(str,prices,ServerIndex.ToString(),BuyName,playerID);
		orderStr=str;
	}
	
	//buy
	public void SendMessageBuy(){
		Task newTask = new Task (() => {
			
			print ("====================kuaiyong 1");

			// Registered again on every attempt; BuyMessage removes it at its start, so each
			// registration handles one reply.
			TALVENONetController.netCtrlInstance.RegisterRespondMethod(new TALVENONetController.RespondEnd(BuyMessage));
			onApplicationLaunched.networkEngine.httpEngine.sendHttpRequest(RequestFactory.instanceHttpRequest(RequestType.PURCHASE, new PurchaseParam(onApplicationLaunched.playerController.ur_id, orderStr,25)));
			// The connecting view is shown only on the first attempt, not on retries.
			if (ConnectNum == 0) {
				print ("====================kuaiyong 2");
				Conntecting.bChangeMessageContent = true;
				Conntecting.ShowView(2036);
			}
		}
		);
		SheduleTask (newTask);

	}
	private void BuyMessage(System.Object obj)
	{
		
		TALVENONetController.netCtrlInstance.DeleteRespondEventMethod(new TALVENONetController.RespondEnd(BuyMessage));
		
		Cash91Response response = obj as Cash91Response;
		ExceptionResponse exceptionResponse = obj as ExceptionResponse;

		// Starting from 0, errors 1 to 30 retry, and the 31st shows the failure alert.
		ConnectNum ++;

		print ("====================kuaiyong 3");
		if (response != null)
		{
			print ("====================kuaiyong 4");
			if (response.status == Response.ERROR)
			{
				print ("====================kuaiyong 5");
				if (ConnectNum > 30)
				{
					//购买失败
					
					print ("====================kuaiyong 6");
					
					Conntecting.HiddenView ();
					ConnectNum = 0;
					
					string str = StringsController.GetString (2028);
					string[] confirmButton = null;
					confirmButton = new string[2]{str, StringsController.GetString (22)};
					
					TALVENOAlertView alertView = TALVENOAlertView.CreateAlertView (1, confirmButton);
					
					alertView.myAlertViewBehaviour += onBtnOk;
					
					alertView.showView ();
					// Cleared, so a later SendMessageBuy sends an empty order until PlayerBuyStone
					// runs again.
					orderStr = string.Empty;
				}
				else
				{
					
					print ("====================kuaiyong 7");
					
					// Unity's Invoke calls SendMessageBuy by name after two seconds, and that
					// queues a fresh request for the same orderStr.
					Invoke ("SendMessageBuy", 2);
				}
			}
			else
			{
				print ("====================kuaiyong 8");
				
				if (ConnectNum > 0)
				{
					print ("====================kuaiyong 9");
					if (response.data.p != null)
					{
						print ("====================kuaiyong 10");
						
						Conntecting.HiddenView ();
						
						string str =  StringsController.GetString (2027) + StringsController.GetString (2037);
						string[] confirmButton = new string[2]{str, StringsController.GetString (22)};
						
						// Both success alerts use 1; this class's onBtnOk refreshes the shop on OK
						// whatever the tag.
						TALVENOAlertView alertView = TALVENOAlertView.CreateAlertView (1, confirmButton);					
						SQYUIPlayer.playerInstanse.freshPlayerInfo ();
						alertView.myAlertViewBehaviour += onBtnOk;					
						alertView.showView ();	
					}
					else
					{
						print ("====================kuaiyong 11");
						
						Conntecting.HiddenView ();
						
						string str =  StringsController.GetString (2027);
						string[] confirmButton = new string[2]{str, StringsController.GetString (22)};
						
						TALVENOAlertView alertView = TALVENOAlertView.CreateAlertView (1, confirmButton);					
						SQYUIPlayer.playerInstanse.freshPlayerInfo ();
						alertView.myAlertViewBehaviour += onBtnOk;					
						alertView.showView ();
					}
				}
				
				// Success always ends the order: the counter and orderStr are reset whether or not
				// an alert was shown.
				ConnectNum = 0;
				orderStr = string.Empty;
			}
		}
		else
		{
			// Any reply that is not a Cash91Response, exception or otherwise, ends the order with
			// no alert.
			print ("====================kuaiyong 12");
			
			Conntecting.HiddenView ();
			ConnectNum = 0;
			orderStr = string.Empty;
		}
	}

	public void OverSendMessage()
	{
		// Forces the next error reply to skip retrying and show the failure alert.
		ConnectNum = 31;
	}

	private void onBtnOk (MDAlertBehaviour ab, MDBaseAlertView alertView)
	{
		if (ab == MDAlertBehaviour.CLICK_OK) {
			alertView.hiddenView ();
			if (TALVENOPart3Controller.part3Instance != null)
			{
				TALVENOPart3Controller.part3Instance.FreshStoneShopOnSale ();
			}
		}
		else if (ab == MDAlertBehaviour.VIEW_DID_HIDDEN)
		{
			Destroy(alertView.gameObject);
		}
	}
}
