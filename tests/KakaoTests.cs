// The Kakao account, the friend and gift views and the gift answer (KakaoAccountManager).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class KakaoTests
{
	public KakaoTests()
	{
		LaunchTests.Launch(false, SystemLanguage.English, LaunchTests.NewDataFolder());
		// ur_id is 7 because the GET_KAKAO_GIFT bodies asserted below must carry it, and ur_coin
		// 50 is the baseline, so a wait for 150 means the gift answer added 100 coins.
		onApplicationLaunched.playerController.ur_id = 7;
		onApplicationLaunched.playerController.ur_coin = 50;
		// The gift list starts empty so OpenGifts can wait for it to hold exactly three friends,
		// which only the friend list view's loading provides.
		KakaoAccountManager.getInstance().giftFriend = new List<KakaoGiftFriend>();
		LaunchTests.Menu();
	}

	static string Label(string name)
	{
		return GameObject.Find(name).GetComponent<MDSQYText>().text;
	}

	static string[] Cells()
	{
		// Cell names are sorted, so the comparisons do not depend on the grid's child order.
		return GameObject.Find("KKGiftGrid").GetComponentsInChildren<KKAcceptPresentCell>().Select(c => c.name).OrderBy(n => n).ToArray();
	}

	static string LastBody(string type)
	{
		// Takes the newest request of the given type and cuts the type and its space, e.g.
		// "GET_KAKAO_GIFT {...}" becomes "{...}"; Last throws if none was sent.
		lock (ServerFixture.Server.Received)
			return ServerFixture.Server.Received.Last(r => r.StartsWith(type + " ")).Substring(type.Length + 1);
	}

	static KKAcceptPresentView OpenGifts()
	{
		KKFriendListView.CreateKKFriendListView();
		// The accept view is created and refreshed only after the three gifts have arrived, and a
		// Step follows each so their objects exist before the tests look.
		Harness.Until(() => KakaoAccountManager.getInstance().giftFriend.Count == 3);
		EngineLoop.Step();
		KKAcceptPresentView view = KKAcceptPresentView.CreateKKAcceptPressentView();
		view.FreshUIWithData();
		EngineLoop.Step();
		return view;
	}

	static Vector3 At(string name)
	{
		return GameObject.Find(name).transform.localPosition;
	}

	[Fact]
	public void MainViewButton17FriendsGiftsTakeAndBack()
	{
		Harness.Seconds(1f);

		Harness.Tap("TALVENOMainView", "ButtonOnClick", 17);
		Harness.Until(() => Label("KKGiftCount") == "Gifts from friends: 3");
		Harness.Seconds(1f);
		// These tests treat localPosition zero as the view being on screen; a view moved aside
		// keeps any other position and is still found by name.
		Assert.Equal(Vector3.zero, At("KKFriendListView(Clone)"));

		Harness.Tap("KKFriendListView(Clone)", "OnBtnAccept");
		Harness.Seconds(1f);
		Assert.Equal(Vector3.zero, At("KKAcceptPresentView(Clone)"));
		Assert.Equal(new[] { "KKGift_1001", "KKGift_1002", "KKGift_1003" }, Cells());
		Harness.Tap("KKGift_1003", "OnBtnTake");
		Harness.Until(() => onApplicationLaunched.playerController.ur_coin == 150);
		// A single take sends the cell's friend id with is_all 0; the take-all test expects fr_id
		// 0 with is_all 1.
		Assert.Equal("{\"ur_id\":7,\"fr_id\":1003,\"is_all\":0}", LastBody("GET_KAKAO_GIFT"));
		Harness.Frames(1);
		Assert.Equal(new[] { "KKGift_1001", "KKGift_1002" }, Cells());

		// The first Back leaves the accept view for the friend list, the second leaves the friend
		// list for the main view; both left views stay in the scene, only moved away.
		Harness.Tap("SQYUIController(Clone)", "OnBtnBack");
		Harness.Seconds(1f);
		Assert.Equal(Vector3.zero, At("KKFriendListView(Clone)"));
		Assert.NotEqual(Vector3.zero, At("KKAcceptPresentView(Clone)"));
		Harness.Tap("SQYUIController(Clone)", "OnBtnBack");
		Harness.Seconds(1f);
		Assert.Equal(Vector3.zero, At("TALVENOMainView"));
		Assert.NotEqual(Vector3.zero, At("KKFriendListView(Clone)"));
	}

	[Fact]
	public void FriendListThenTakeAll()
	{
		KakaoAccountManager.getInstance().parseDataFromKakaoAPI("{\"user_id\":\"88\",\"nickname\":\"Sora\"}");
		OpenGifts();
		Assert.Equal("Sora", Label("KKName"));
		Assert.Equal("Gifts from friends: 3", Label("KKGiftCount"));
		Assert.Equal(new[] { "KKGift_1001", "KKGift_1002", "KKGift_1003" }, Cells());
		Assert.Contains("100 coins", Harness.Texts(GameObject.Find("KKGift_1002")));

		GameObject.Find("KKAcceptPresentView(Clone)").SendMessage("OnBtnTakeAll");
		Harness.Until(() => onApplicationLaunched.playerController.ur_coin == 150);
		Assert.Equal("{\"ur_id\":7,\"fr_id\":0,\"is_all\":1}", LastBody("GET_KAKAO_GIFT"));
		EngineLoop.Step();
		Assert.Empty(Cells());
		Assert.Equal("No gifts to take.", Label("KKEmpty"));
		Assert.Empty(KakaoAccountManager.getInstance().getGiftFriends());
	}

	[Fact]
	public void ParseKeepsOnlyAGoodAccount()
	{
		KakaoAccountManager m = KakaoAccountManager.getInstance();
		KakaoAccount good = m.parseDataFromKakaoAPI("{\"user_id\":\"12\",\"nickname\":\"Haru\",\"profile_image_url\":\"" + KakaoAccount.BASE_URL + "a/b.png\"}");
		Assert.Same(good, m.accountInfo);
		Assert.Equal("Haru", m.accountInfo.nickname);

		// Malformed and empty input both give null and leave the account parsed before in
		// accountInfo.
		Assert.Null(m.parseDataFromKakaoAPI("not json {"));
		Assert.Null(m.parseDataFromKakaoAPI(""));
		Assert.Same(good, m.accountInfo);
	}
}
