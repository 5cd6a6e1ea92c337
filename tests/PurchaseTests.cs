// The stone shop (QQShopBuyStoneView, QQShopBuyStoneCells), the Android and kuaiyong confirmations (BuyStone, BuyStonekuaiyong), the device and store stand-ins, from the program's scenes.
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class PurchaseTests : System.IDisposable
{
	// the launched player 123 in the menu (its Part_3 is the shop), the launch scene's BuyStone and IOSInterface
	public PurchaseTests()
	{
		LaunchTests.Launch(false, SystemLanguage.English, LaunchTests.NewDataFolder());
		onApplicationLaunched.playerController.ur_id = 123;
		LaunchTests.Menu();
		// Clearing the recorded engine calls and the device call log after the launch and menu
		// means later assertions see only what the test itself caused.
		EngineLoop.Recorded.Clear();
		ServerFixture.Server.Paid = false;
		Device.UnityPlayerActivity.Paid = false;
		Device.UnityPlayerActivity.Calls.Clear();
	}

	/// <summary>
	/// The resets are repeated here because several tests set Paid to true partway through.
	/// </summary>
	public void Dispose()
	{
		ServerFixture.Server.Paid = false;
		Device.UnityPlayerActivity.Paid = false;
	}

	/// <summary>
	/// Waits until the list holds five cells, then steps once more so labels and positions are laid
	/// out before callers read them. Every test that uses it assumes the five-cell list.
	/// </summary>
	static QQShopBuyStoneView OpenShop()
	{
		SQYUIController.uiCtrlInstance.ViewToStoneShop();
		QQShopBuyStoneView view = Object.FindObjectOfType<QQShopBuyStoneView>();
		Harness.Until(() => view.buyStoneList.GetComponentsInChildren<QQShopBuyStoneCells>().Length == 5);
		EngineLoop.Step();
		return view;
	}

	static string Label(Component c, string name)
	{
		// Passing true includes inactive children. First throws if no MDSQYText child has the
		// given name.
		return c.GetComponentsInChildren<MDSQYText>(true).First(t => t.name == name).text;
	}

	static string[] AlertTexts()
	{
		// Flattens the texts of every open alert into one array, so a single Contains can search
		// across several stacked alerts.
		return Object.FindObjectsOfType<TALVENOAlertView>().SelectMany(a => Harness.Texts(a.gameObject)).ToArray();
	}

	static void Tap(QQShopBuyStoneView view, int cell)
	{
		// The cell index goes by message to the list's OnTapItem. Index 0 is the offers cell,
		// which the list puts first.
		view.buyStoneList.gameObject.SendMessage("OnTapItem", cell);
	}

	[Fact]
	public void ShopListsTapJoyFirstThenTheItemsOnSale()
	{
		QQShopBuyStoneView view = OpenShop();
		QQShopBuyStoneCells[] cells = view.buyStoneList.GetComponentsInChildren<QQShopBuyStoneCells>();
		// the bought first-buy item and the sold-out one are left out
		Assert.Equal(new[] { "Free Gems from offers", "60 Gems", "330 Gems", "700 Gems", "3500 Gems" }, cells.Select(c => Label(c, "lab_Content")));
		Assert.Equal(new[] { "$0", "$0.99", "$4.99", "$9.99", "$49.99" }, cells.Select(c => Label(c, "lab_Cost")));
		// Each cell shows its own head icon child; the offers cell shows the fifth icon.
		Assert.True(cells[0].transform.Find("list_headIcon4").gameObject.activeSelf);
		Assert.True(cells[1].transform.Find("list_headIcon0").gameObject.activeSelf);
		Assert.True(cells[2].transform.Find("list_headIcon1").gameObject.activeSelf);
		// Only the 330-gem cell shows its discount label; the 700-gem cell keeps it hidden.
		Assert.Equal("80%", Label(cells[2], "lab_Discount"));
		Assert.True(cells[2].transform.Find("lab_Discount").gameObject.activeSelf);
		Assert.False(cells[3].transform.Find("lab_Discount").gameObject.activeSelf);
		// Cells are placed by index, so the last cell sits where GetPos(4) says.
		Assert.Equal(view.buyStoneList.GetPos(4), cells[4].transform.position);
	}

	[Fact]
	public void UnpaidTapReachesTheDeviceAndShowsTheFailure()
	{
		QQShopBuyStoneView view = OpenShop();
		Tap(view, 1);
		// The device receives the product id and an empty second argument.
		Assert.Contains("onBuyDragonGemsOfferButtonClicked(dragongem_starter_99, )", Device.UnityPlayerActivity.Calls);
		// With Device.UnityPlayerActivity.Paid false, the device answers with a failure, and the
		// shop shows the not-completed alert.
		Harness.Until(() => AlertTexts().Contains("The purchase was not completed."));

		Tap(view, 0);
		Assert.Contains("onShowTapJoy()", Device.UnityPlayerActivity.Calls);
		// The failure alert from the first tap is still open, so the offers tap shows as a second
		// alert.
		Harness.Until(() => Object.FindObjectsOfType<TALVENOAlertView>().Length == 2);
	}

	[Fact]
	public void PaidOrderUnpaidOnTheServerIsRetriedThirtyTimesThenFails()
	{
		QQShopBuyStoneView view = OpenShop();
		// The count is read before the tap, because launch traffic may already have sent this
		// request.
		int before = Harness.Received("ANDROID_PURCHASE");
		Device.UnityPlayerActivity.Paid = true;
		Tap(view, 2);
		// The 90-second limit leaves room for every retry to run.
		Harness.Until(() => AlertTexts().Contains("The purchase could not be confirmed. Please contact support."), 90f);
		Assert.Equal(before + 31, Harness.Received("ANDROID_PURCHASE"));
		// Revenue and purchase events are expected even though the server never confirmed the
		// order. 499 matches the $4.99 cell and its product id.
		Assert.Contains("trackRevenue 499 ADJUST_EVENT_TOKEN_MID", Adjust.Events);
		Assert.Contains("GOOGLE_PURCHASE:dragongem_499", Apsalar.Events);
	}

	[Fact]
	public void PaidOrderShowsSuccessAndOkAsksForTheVipInfo()
	{
		QQShopBuyStoneView view = OpenShop();
		Device.UnityPlayerActivity.Paid = true;
		ServerFixture.Server.Paid = true;
		Tap(view, 3);
		Harness.Until(() => AlertTexts().Contains("Your gems have been added."));
		// Single also proves the success alert is the only one open. Its alertTag of 2 is what the
		// test ties to the OK button asking for VIP info.
		TALVENOAlertView success = Object.FindObjectsOfType<TALVENOAlertView>().Single();
		Assert.Equal(2, success.alertTag);
		int vip = Harness.Received("GET_VIP_INFO");
		// Tapping OK must send exactly one more GET_VIP_INFO request.
		success.gameObject.SendMessage("OnBtnOk");
		Harness.Until(() => Harness.Received("GET_VIP_INFO") == vip + 1);
	}

	[Fact]
	public void OffOrdersAreLimitedTimePurchasesAndOverSendMessageEndsTheRetries()
	{
		QQShopBuyStoneView view = OpenShop();
		int before = Harness.Received("LIMITED_TIME_PURCHASE");
		Device.UnityPlayerActivity.Paid = true;
		Tap(view, 4);
		// Calling OverSendMessage right after the tap stops the retries. After it, one
		// LIMITED_TIME_PURCHASE is counted, and five more seconds add none.
		BuyStone.Instance.OverSendMessage();
		Harness.Until(() => AlertTexts().Contains("The purchase could not be confirmed. Please contact support."));
		Assert.Equal(before + 1, Harness.Received("LIMITED_TIME_PURCHASE"));
		EngineLoop.RunSeconds(5);
		Assert.Equal(before + 1, Harness.Received("LIMITED_TIME_PURCHASE"));
	}

	[Fact]
	public void RewardClaimShowsItsDialogAndLogoutQuits()
	{
		// Called directly on BuyStone.Instance, with no shop open.
		BuyStone.Instance.StartRewardLogical("reward-1", "sig", "data");
		Harness.Until(() => AlertTexts().Contains("Your reward has been added."));

		BuyStone.Instance.LogoutAndExit("logout");
		// LogoutAndExit both calls the device's Exit(0) and records an engine Quit.
		Assert.Contains("Exit(0)", Device.UnityPlayerActivity.Calls);
		Assert.Contains(EngineLoop.Recorded, r => r.StartsWith("Quit"));
	}

	[Fact]
	public void KuaiyongOrderReachesTheNativeStoreThenIsConfirmed()
	{
		// Relaunches with the kuaiyong variant, replacing the constructor's launch. The player id
		// must be set again on the new player controller.
		LaunchTests.Launch(false, SystemLanguage.English, LaunchTests.NewDataFolder(), kuaiyong: true);
		onApplicationLaunched.playerController.ur_id = 123;
		int orders = Device.NativeStore.OrderCount;
		// The price 6f appears as "6.00" in the order string, and the item name appears as given.
		BuyStonekuaiyong.Instance.PlayerBuyStone(6f, "60 Gems");
		Assert.Equal(orders + 1, Device.NativeStore.OrderCount);
		// player id, server seconds, four digits 0-8; server 1 is index 14
		Assert.Matches(new Regex(@"^123\d{10}[0-8]{4}\|6\.00\|14\|60 Gems\|123$"), Device.NativeStore.LastOrder);

		int before = Harness.Received("PURCHASE");
		ServerFixture.Server.Paid = true;
		// SendMessageBuy asks the server about the order, which counts exactly one PURCHASE
		// request.
		BuyStonekuaiyong.Instance.SendMessageBuy();
		Harness.Until(() => AlertTexts().Contains("Your gems have been added."));
		Assert.Equal(before + 1, Harness.Received("PURCHASE"));
	}

	[Fact]
	public void IOSReceiptSentBeforeTheShopIsCheckedWhenItOpens()
	{
		// The platform is switched before returning to the menu, so the menu comes up on the
		// iPhone path with its IOSInterface.
		EngineSettings.Platform = RuntimePlatform.IPhonePlayer;
		LaunchTests.Menu();
		int before = Harness.Received("CHECK_RECEIPT");
		// The receipt and product id travel as one string joined by [SPLIT].
		GameObject.Find("IOSInterface").SendMessage("didCompleteWithRecepit", "receipt-7[SPLIT]dragongem_499");
		EngineLoop.RunSeconds(1);
		// Within a second no CHECK_RECEIPT is sent, because the receipt is held until the shop
		// opens.
		Assert.Equal(before, Harness.Received("CHECK_RECEIPT"));
		// Part index 2 opens the shop. The held receipt is then checked, and with the server
		// unpaid it ends in the failure alert after sixteen requests.
		GameObject.Find("SQYUIController(Clone)").SendMessage("OnBtnPartWithIndex", 2);
		Harness.Until(() => AlertTexts().Contains("The purchase could not be confirmed. Please contact support."));
		Assert.Equal(before + 16, Harness.Received("CHECK_RECEIPT"));

		// with the shop open the callbacks reach it at once
		GameObject.Find("IOSInterface").SendMessage("didFailedBuyProduct", "");
		Assert.Contains("The purchase was not completed.", AlertTexts());
		int limited = Harness.Received("CHECK_LIMITED_TIME_RECEIPT");
		ServerFixture.Server.Paid = true;
		// A product id ending in _off goes to CHECK_LIMITED_TIME_RECEIPT instead, and needs only
		// one request when the server reports it paid.
		GameObject.Find("IOSInterface").SendMessage("didCompleteWithRecepit", "receipt-8[SPLIT]dragongem_499_off");
		Harness.Until(() => AlertTexts().Contains("Purchase complete!"));
		Assert.Equal(limited + 1, Harness.Received("CHECK_LIMITED_TIME_RECEIPT"));
	}

	[Fact]
	public void AlreadyBoughtReceiptIsNotRetriedAndDropsTheFirstBuyCell()
	{
		QQShopBuyStoneView view = OpenShop();
		Tap(view, 1);
		Harness.Until(() => AlertTexts().Contains("The purchase was not completed."));
		// AnswerServer replaces the CHECK_RECEIPT answer with errorCode 4112, which the shop shows
		// as already bought.
		using (AnswerServer server = new AnswerServer(new System.Collections.Generic.Dictionary<string, string> { { "CHECK_RECEIPT", "{\"status\":0,\"errorCode\":4112}" } }))
		{
			view.didCompleteWithRecepit("receipt-1", "dragongem_starter_99");
			Harness.Until(() => AlertTexts().Contains("This item has already been bought."));
			// Thirty more frames with a single answered request prove this error is not retried.
			EngineLoop.RunFrames(30);
			Assert.Single(server.Answered);
		}
		// The first-buy 60-gem cell is dropped from the list, leaving four.
		Assert.Equal(new[] { "Free Gems from offers", "330 Gems", "700 Gems", "3500 Gems" },
			view.buyStoneList.GetComponentsInChildren<QQShopBuyStoneCells>().Select(c => Label(c, "lab_Content")));
	}

	[Fact]
	public void AcceptedReceiptCountsTheBuyAndSendsTheRevenueEvent()
	{
		QQShopBuyStoneView view = OpenShop();
		Tap(view, 1);
		ServerFixture.Server.Paid = true;
		// Calling the view directly skips IOSInterface and delivers the receipt to the open shop.
		view.didCompleteWithRecepit("receipt-1", "dragongem_starter_99");
		Harness.Until(() => AlertTexts().Contains("Purchase complete!"));
		// An accepted first-buy receipt also removes its cell, leaving four.
		Assert.Equal(4, view.buyStoneList.GetComponentsInChildren<QQShopBuyStoneCells>().Length);
		// server name, player id and product id (the price is read after the cell is removed)
		Assert.Contains(GA.API.Business.Events, e => e.StartsWith("AVirtualCurrency:S11231 USD "));
	}
}
