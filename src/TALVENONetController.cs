/*
 * Routes server answers to callbacks on the main thread and sends requests. Handlers register in a
 * list, and when a request is sent, Waiting snapshots that list. The HttpEngine worker thread
 * later queues the answer, its server Date and the snapshot through Enqueue. Update drains the
 * queue one item at a time under the lock, sets the clock from the first Date and runs
 * handleResponse. It then calls each handler that is both still registered and in the snapshot.
 */
using UnityEngine;
using System.Collections.Generic;

public class TALVENONetController : MonoBehaviour
{
	public delegate void RespondEnd(Response response);

	/// <summary>
	/// Created on first access to netCtrlInstance and kept across scene loads.
	/// </summary>
	private static TALVENONetController instance;
	/// <summary>
	/// Once this is true, the Dates of later answers no longer move the clock.
	/// </summary>
	private bool clockSet;
	private readonly List<RespondEnd> handlers = new List<RespondEnd>();
	/// <summary>
	/// Shared with the worker thread, so every access goes through lock(answers).
	/// </summary>
	private readonly Queue<System.Tuple<Response, System.DateTime?, RespondEnd[]>> answers = new Queue<System.Tuple<Response, System.DateTime?, RespondEnd[]>>();

	public static TALVENONetController netCtrlInstance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject("TALVENONetController");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<TALVENONetController>();
			}
			return instance;
		}
	}

	public void RegisterRespondMethod(RespondEnd handler)
	{
		handlers.Add(handler);
	}

	/// <summary>
	/// Removes one occurrence; a handler registered twice stays registered once.
	/// </summary>
	public void DeleteRespondEventMethod(RespondEnd handler)
	{
		handlers.Remove(handler);
	}

	// called by HttpEngine as it sends a request: the handlers registered now are the ones that wait for its answer
	public RespondEnd[] Waiting()
	{
		// A copy, so later registrations or removals do not change the set a sent request waits
		// for.
		return handlers.ToArray();
	}

	// called from the worker thread of HttpEngine, with the server's Date of the answer and the handlers waiting for it
	public void Enqueue(Response response, System.DateTime? serverTime, RespondEnd[] waiting)
	{
		lock (answers)
			answers.Enqueue(System.Tuple.Create(response, serverTime, waiting));
	}

	void Update()
	{
		while (true)
		{
			System.Tuple<Response, System.DateTime?, RespondEnd[]> answer;
			lock (answers)
			{
				// The lock covers only the dequeue; handlers run after it is released, so they do
				// not hold up Enqueue.
				if (answers.Count == 0)
					return;
				answer = answers.Dequeue();
			}
			// the first answer's Date sets the server clock, which the game clock carries on from there
			if (answer.Item2.HasValue && !clockSet)
			{
				AdjustLocalTime.setServerTime(answer.Item2.Value);
				clockSet = true;
			}
			Response response = answer.Item1;
			// This runs for every answer, even when no handler waits for it. The loop iterates a
			// copy of the handlers, so a handler may unregister itself during its call, as the
			// response handlers here do.
			response.handleResponse();
			// a handler registered after the request was sent does not hear its answer
			foreach (RespondEnd handler in handlers.ToArray())
				if (System.Array.IndexOf(answer.Item3, handler) >= 0)
					handler(response);
		}
	}

	private void Send(RequestType type, object param)
	{
		onApplicationLaunched.networkEngine.httpEngine.sendHttpRequest(RequestFactory.instanceHttpRequest(type, param));
	}

	/// <summary>
	/// Resends a request object unchanged; RequestCompeleteDungones builds its request and sends it
	/// through here.
	/// </summary>
	public void RetryWithRequest(Request request)
	{
		onApplicationLaunched.networkEngine.httpEngine.sendHttpRequest(request);
	}

	private static int urId
	{
		get { return onApplicationLaunched.playerController.ur_id; }
	}

	public void RequestCheckProductWithRecepit(string recepit, string productID)
	{
		Send(RequestType.CHECK_RECEIPT, new ReceiptParam(urId, recepit, productID));
	}

	public void RequestCheckLimitedTimePurchaseWithRecepit(string recepit, string productID)
	{
		Send(RequestType.CHECK_LIMITED_TIME_RECEIPT, new ReceiptParam(urId, recepit, productID));
	}

	public void RequestRemoveGift()
	{
		Send(RequestType.REMOVE_GIFT, new CommonParam(urId));
	}

	public void RequestEnterDungones(SubDungeons sub, int type)
	{
		// Here the fourth argument is type, where the completion request passes adventure; helper
		// id and friend flag are 0.
		Send(RequestType.ENTER_DUNGEONS, new DungeonsParam(urId, sub, type, 0, 0));
	}

	/// <summary>
	/// Returns the request without sending it, so a caller can keep it and pass it to
	/// RetryWithRequest later.
	/// </summary>
	public Request getRequestCompeleteDungones(SubDungeons sub, int helperId, int isFriend, int adventure)
	{
		return RequestFactory.instanceHttpRequest(RequestType.COMPLETE_DUNGEONS, new DungeonsParam(urId, sub, adventure, helperId, isFriend));
	}

	public void RequestCompeleteDungones(SubDungeons sub, int helperId, int isFriend, int adventure)
	{
		RetryWithRequest(getRequestCompeleteDungones(sub, helperId, isFriend, adventure));
	}

	public void RequestQuickWin(SubDungeons sub, int helperId, int isFriend)
	{
		// A quick win passes 0 in the position that entering passes as type and completing passes
		// as adventure.
		Send(RequestType.QUICK_WIN, new DungeonsParam(urId, sub, 0, helperId, isFriend));
	}

	public void RequestAddFriend(int friendId)
	{
		Send(RequestType.ADD_FRIEND, new FriendParam(urId, friendId));
	}

	public void RequestPVPBaseInfo()
	{
		Send(RequestType.PVP_BASE_INFO, new CommonParam(urId));
	}

	public void RequestPVPCalcInfo(int[] result)
	{
		Send(RequestType.PVP_CALC, new PvpCalcParam(urId, result));
	}

	public void RequestPVPFriendCalc(int[] result)
	{
		Send(RequestType.PVP_FRIEND_CALC, new PvpCalcParam(urId, result));
	}

	public void RequestPVPRevengeCalc(int[] result)
	{
		Send(RequestType.PVP_REVENGE_CALC, new PvpCalcParam(urId, result));
	}

	public void RequestDayMissionState()
	{
		Send(RequestType.DAY_MISSION_STATE, new CommonParam(urId));
	}

	public void RequestBulletinInfo()
	{
		Send(RequestType.BULLETIN_INFO, new CommonParam(urId));
	}

	public void RequestContinuousDayReward()
	{
		Send(RequestType.CONTINUOUS_DAY_REWARD, new CommonParam(urId));
	}

	public void RequestGetLimitedTimeEvent()
	{
		Send(RequestType.LIMITED_TIME_EVENT, new CommonParam(urId));
	}

	public void RequestGetMonthlyReward()
	{
		Send(RequestType.MONTHLY_REWARD, new CommonParam(urId));
	}
}
