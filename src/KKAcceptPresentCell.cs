using UnityEngine;

// One gift in the Kakao gift list: the friend, the coins and its take button.
public class KKAcceptPresentCell : MonoBehaviour
{
	[SerializeField]
	private MDSQYText lab_Name;
	[SerializeField]
	private MDSQYText lab_Coin;
	[SerializeField]
	private MDSQYText lab_Take;

	private KKAcceptPresentView view;
	private KakaoGiftFriend gift;

	public void SetGift(KKAcceptPresentView v, KakaoGiftFriend g)
	{
		view = v;
		gift = g;
		lab_Name.text = g.nickname;
		lab_Coin.text = string.Format(StringsController.GetString(93133), g.coin);
		UI.SetLabelText(lab_Take, 93135);
	}

	private void OnBtnTake()
	{
		view.TakeGift(gift.ur_id, 0);
	}
}
