using System.Collections.Generic;

// The KAKAO_GIFT_LIST answer: the gifts Kakao friends sent, kept by KakaoAccountManager.
public class KakaoGiftListResponse : Response
{
	public KakaoGiftFriend[] data;

	public override void handleResponse()
	{
		if (status != ERROR)
			KakaoAccountManager.getInstance().giftFriend = new List<KakaoGiftFriend>(data);
	}
}
