/*
 * Creates requests and, through a fixed table, tells which Response subclass an answer to each
 * request type is read as.
 */
using System;
using System.Collections.Generic;

public class RequestFactory
{
	// the answer class of each request type
	private static readonly Dictionary<RequestType, Type> responseTypes = new Dictionary<RequestType, Type>
	{
		{ RequestType.ANDROID_PURCHASE, typeof(Cash91Response) },
		{ RequestType.LIMITED_TIME_PURCHASE, typeof(Cash91Response) },
		{ RequestType.PURCHASE, typeof(Cash91Response) },
		{ RequestType.CHECK_RECEIPT, typeof(CashToAppStoneResponse) },
		{ RequestType.CHECK_LIMITED_TIME_RECEIPT, typeof(LimitedTimePurchaseResponse) },
		{ RequestType.GET_VIP_INFO, typeof(CommonResponse) },
		{ RequestType.GAMBLING, typeof(CommonResponse) },
		{ RequestType.GET_REWARD_LIST, typeof(CommonResponse) },
		{ RequestType.REMOVE_GIFT, typeof(RemoveGift) },
		{ RequestType.ENTER_DUNGEONS, typeof(BattleResponse) },
		{ RequestType.COMPLETE_DUNGEONS, typeof(WinBattleReponse) },
		{ RequestType.QUICK_WIN, typeof(WinBattleReponse) },
		{ RequestType.ADD_FRIEND, typeof(CommonResponse) },
		{ RequestType.GET_FINISHED_SUBDUN_TEAM, typeof(GetFinishedSubDunTeamResponse) },
		{ RequestType.PVP_BASE_INFO, typeof(PvpBaseInfoResponse) },
		{ RequestType.PVP_CALC, typeof(PvpCalcInfoResponse) },
		{ RequestType.PVP_FRIEND_CALC, typeof(PvpCalcInfoResponse) },
		{ RequestType.PVP_REVENGE_CALC, typeof(PvpCalcInfoResponse) },
		{ RequestType.DAY_MISSION_STATE, typeof(DayMissionStateResponse) },
		{ RequestType.BULLETIN_INFO, typeof(BulletinInfoResponse) },
		{ RequestType.CONTINUOUS_DAY_REWARD, typeof(AddUpResponse) },
		{ RequestType.LIMITED_TIME_EVENT, typeof(LimitedTimeResponse) },
		{ RequestType.MONTHLY_REWARD, typeof(MonthlyRewardResponse) },
		{ RequestType.GET_ASSISTANT_LIST, typeof(AssistantListResponse) },
		{ RequestType.SHOP_ON_SALE, typeof(ShopOnSaleResponse) },
		{ RequestType.GET_KAKAO_GIFT, typeof(CommonResponse) },
		{ RequestType.KAKAO_GIFT_LIST, typeof(KakaoGiftListResponse) },
		{ RequestType.BLESSING_STATE, typeof(BlessingStateResponse) },
		{ RequestType.COMPOTE_STATE, typeof(CompoteStateResponse) },
		{ RequestType.NOTICE, typeof(NoticeResponse) },
		{ RequestType.EXTEND_PET_BOX, typeof(CommonResponse) },
		{ RequestType.BLESSING_PRIZE, typeof(BlessingPrizeResponse) },
		{ RequestType.COMPOTE_PRIZE, typeof(CompotePrizeResponse) },
		{ RequestType.RANK_LIST, typeof(RankListResponse) },
	};

	/// <summary>
	/// Adds nothing to the Request constructor; every sender shown builds its requests through this
	/// method.
	/// </summary>
	public static Request instanceHttpRequest(RequestType type, object param)
	{
		return new Request(type, param);
	}

	/// <summary>
	/// Uses the dictionary's indexer, so a type missing from the table throws KeyNotFoundException
	/// rather than returning null.
	/// </summary>
	public static Type responseTypeOf(RequestType type)
	{
		return responseTypes[type];
	}
}
