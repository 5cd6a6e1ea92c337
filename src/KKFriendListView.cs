/*
 * Shows the Kakao nickname and a gift count, then asks the server for the gift list. When the
 * KAKAO_GIFT_LIST answer arrives, the count is redrawn from KakaoAccountManager and the handler
 * unregisters itself.
 */
using UnityEngine;

// The Kakao friends screen: the account's name and the friends' gifts waiting; its button opens the gift list.
public class KKFriendListView : MonoBehaviour
{
	[SerializeField]
	private MDSQYText lab_Name;
	[SerializeField]
	private MDSQYText lab_GiftCount;
	[SerializeField]
	private MDSQYText lab_Accept;

	public static KKFriendListView CreateKKFriendListView()
	{
		Object prefab = PrefabLoader.getPrefab("Pack/KKFriendListView", LoadType.GAMEOBJECT);
		GameObject obj = Object.Instantiate(prefab) as GameObject;
		return obj.GetComponent<KKFriendListView>();
	}

	void Start()
	{
		lab_Name.text = KakaoAccountManager.getInstance().accountInfo.nickname;
		UI.SetLabelText(lab_Accept, 93131);
		// Shows the count the manager already holds before the request goes out.
		freshGiftCount();
		TALVENONetController.netCtrlInstance.RegisterRespondMethod(ResponseGiftList);
		onApplicationLaunched.networkEngine.httpEngine.sendHttpRequest(RequestFactory.instanceHttpRequest(
			RequestType.KAKAO_GIFT_LIST, new CommonParam(onApplicationLaunched.playerController.ur_id)));
	}

	private void freshGiftCount()
	{
		lab_GiftCount.text = string.Format(StringsController.GetString(93130), KakaoAccountManager.getInstance().getGiftFriends().Count);
	}

	private void ResponseGiftList(Response r)
	{
		if (r.request.requestType != RequestType.KAKAO_GIFT_LIST)
			return;
		TALVENONetController.netCtrlInstance.DeleteRespondEventMethod(ResponseGiftList);
		freshGiftCount();
	}

	private void OnBtnAccept()
	{
		// The part controller switches over to the gift list view.
		TALVENOPart1Controller.part1Instance.KKFriendList2Accept();
	}
}
