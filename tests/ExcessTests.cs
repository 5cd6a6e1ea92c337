// The excess screen's daily blessing (BlessingManager) and timed gift (CompoteManager) panels.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts from a fresh launch and empty panel state, so the blessing and gift panels
/// build their view from a new server answer.
/// </summary>
public class ExcessTests
{
	public ExcessTests()
	{
		LaunchTests.Launch(false, SystemLanguage.English, LaunchTests.NewDataFolder());
		EngineLoop.Errors.Clear();
		// A new player controller with ur_id 7 replaces the launched one before any panel opens.
		onApplicationLaunched.playerController = new PlayerController { ur_id = 7 };
		// The three cached values live on the shared ExcessDataManager instance, so they are
		// cleared here to keep an earlier test's answers out of this one.
		ExcessDataManager.Instance.blessingState = null;
		ExcessDataManager.Instance.compoteState = null;
		ExcessDataManager.Instance.compotePrize = null;
		// Cleared so that the tracking-call assertions see only calls made by this test.
		Device.UnityPlayerActivity.Calls.Clear();
	}

	/// <summary>
	/// Makes the excess screen visible; the tests then wait for the panel texts to fill from the
	/// server's answers.
	/// </summary>
	static ExcessManager Open()
	{
		ExcessManager excess = ExcessManager.CreateExcessManager();
		excess.SetVisible(true);
		return excess;
	}

	[Fact]
	public void MainViewButtonTenShowsTheBlessingThenThePrizeGreysStart()
	{
		LaunchTests.Menu();
		EngineLoop.RunSeconds(1);
		GameObject.Find("TALVENOMainView").SendMessage("ButtonOnClick", 10);
		// Polls until the blessing panel exists and its count has been filled from the state
		// answer.
		Harness.Until(() => GameObject.Find("BlessingManager") != null && GameObject.Find("BlessingManager").GetComponent<BlessingManager>().count.text != "");
		BlessingManager blessing = GameObject.Find("BlessingManager").GetComponent<BlessingManager>();
		Assert.Equal("3/7", blessing.count.text);
		Assert.Equal("Daily Blessing", blessing.mName.text);
		Assert.Equal("Blessings", UnityEngine.Object.FindObjectOfType<ExcessManager>().getTitleName());
		Assert.NotNull(GameObject.Find("CompoteManager"));
		BoxCollider start = blessing.startBlessing.GetComponent<BoxCollider>();
		Assert.True(start.enabled);

		// A prize taken with start enabled shows a prompt, moves the count from 3/7 to 4/7 and
		// turns start off.
		GameObject.Find("BlessingManager").SendMessage("GetPrize");
		Harness.Until(() => UnityEngine.Object.FindObjectOfType<UIPrompt>() != null);
		Assert.Contains("Gems x20", Harness.Texts(UnityEngine.Object.FindObjectOfType<UIPrompt>().gameObject));
		Assert.Equal("4/7", blessing.count.text);
		Assert.False(start.enabled);

		// used today: a second tap asks nothing
		int sent = Harness.Received("BLESSING_PRIZE");
		GameObject.Find("BlessingManager").SendMessage("GetPrize");
		EngineLoop.RunFrames(10);
		Assert.Equal(sent, Harness.Received("BLESSING_PRIZE"));
	}

	[Fact]
	public void TimedGiftCountsDownThenGivesThePrize()
	{
		ExcessManager excess = Open();
		CompoteManager gift = excess.GetComponentInChildren<CompoteManager>();
		BlessingManager blessing = excess.GetComponentInChildren<BlessingManager>();
		// both answers are in
		Harness.Until(() => gift.mTime.text != "" && blessing.count.text != "");
		Assert.Equal("The next gift arrives in:", gift.prompt.text);
		// The default gift countdown is under two minutes, shown as hours:minutes:seconds.
		Assert.Matches("^00:0[01]:[0-5][0-9]$", gift.mTime.text);
		Assert.False(gift.prize.gameObject.activeSelf);

		// not ready yet: no prize request
		int sent = Harness.Received("COMPOTE_PRIZE");
		GameObject.Find("CompoteManager").SendMessage("GetPrize");
		EngineLoop.RunFrames(10);
		Assert.Equal(sent, Harness.Received("COMPOTE_PRIZE"));

		// an answer during the countdown does not throw it back
		EngineLoop.RunSeconds(30);
		GameObject.Find("BlessingManager").SendMessage("GetPrize");
		Harness.Until(() => Prompts().Contains("Gems x20"));
		// Thirty seconds have passed, so fewer than thirty remain, and the blessing answer did not
		// reset the countdown.
		Assert.Matches("^00:00:[0-2][0-9]$", gift.mTime.text);
		GameObject.Find("UIPrompt(Clone)").SendMessage("OnBtnOk");

		// Thirty-one more seconds run the countdown out: the prize becomes available and overTime
		// is reset to DateTime.MinValue.
		EngineLoop.RunSeconds(31);
		Assert.True(ExcessDataManager.Instance.compoteState.hasPrize);
		Assert.True(gift.prize.gameObject.activeSelf);
		Assert.Equal(DateTime.MinValue, ExcessDataManager.Instance.compoteState.overTime);

		GameObject.Find("CompoteManager").SendMessage("GetPrize");
		Harness.Until(() => UnityEngine.Object.FindObjectOfType<UIPrompt>() != null);
		Assert.Equal(sent + 1, Harness.Received("COMPOTE_PRIZE"));
		Assert.Contains("Gold x500", Harness.Texts(UnityEngine.Object.FindObjectOfType<UIPrompt>().gameObject));
		// Taking the gift also reports a tap event to the device layer and an Adjust event.
		Assert.Contains("doSendPangeaEvent(DT_TAP_GITFTS_RECEIVE, 14551, )", Device.UnityPlayerActivity.Calls);
		Assert.Contains("trackEvent ADJUST_EVENT_TOKEN", Adjust.Events);
		Assert.False(ExcessDataManager.Instance.compoteState.hasPrize);
	}

	[Fact]
	public void WishShowsOnlyItsPanelUntilTheScreenIsLeft()
	{
		ExcessManager excess = ExcessManager.CreateExcessManager();
		// Opening straight into Wish shows only the wish panel, hides the first panel and titles
		// the screen "Trial Ground".
		excess.ShowExcessView(EExcessType.Wish);
		Assert.True(excess.wishView.gameObject.activeSelf);
		Assert.False(excess.excessViews[0].gameObject.activeSelf);
		Assert.Equal("Trial Ground", excess.getTitleName());

		excess.SetVisible(false);
		// Hiding and showing the screen again returns it to the blessing panel and its title.
		excess.SetVisible(true);
		Assert.False(excess.wishView.gameObject.activeSelf);
		Assert.True(excess.excessViews[0].gameObject.activeSelf);
		Assert.Equal("Blessings", excess.getTitleName());
	}

	static string[] Prompts()
	{
		// The texts of every open prompt; the array is empty when no prompt is shown.
		return UnityEngine.Object.FindObjectsOfType<UIPrompt>().SelectMany(p => Harness.Texts(p.gameObject)).ToArray();
	}

	[Fact]
	public void BrokenStreakPromptsOnceThenResetsTheCount()
	{
		// The streak is marked broken (discontinuous true) with a count of 3 of 7 and a
		// minMaxCount of 5.
		using (new AnswerServer(new Dictionary<string, string> { { "BLESSING_STATE", "{\"status\":1,\"data\":{\"maxCount\":7,\"currCount\":3,\"minMaxCount\":5,\"used\":false,\"discontinuous\":true}}" } }))
		{
			BlessingManager blessing = Open().GetComponentInChildren<BlessingManager>();
			Harness.Until(() => blessing.count.text != "");
			Assert.Equal("3/7", blessing.count.text);
			Assert.Contains("Your blessing streak was broken. The count starts again.", Prompts());
			EngineLoop.RunSeconds(3);
			Assert.Empty(Prompts());
			// The prompt closes by itself within three seconds, and the count restarts against
			// minMaxCount: 0/5.
			Assert.Equal("0/5", blessing.count.text);

			// the prize redraws the same state: no second prompt
			GameObject.Find("BlessingManager").SendMessage("GetPrize");
			Harness.Until(() => Prompts().Contains("Gems x20"));
			Assert.DoesNotContain("Your blessing streak was broken. The count starts again.", Prompts());
			// One prize moves the reset count from 0/5 to 1/5.
			Assert.Equal("1/5", blessing.count.text);
		}
	}

	[Fact]
	public void UsedBlessingKeepsStartOffAndAFailedPrizePrompts()
	{
		ExcessManager excess;
		BlessingManager blessing;
		// Already used today: start stays disabled, and GetPrize sends no request.
		using (new AnswerServer(new Dictionary<string, string> { { "BLESSING_STATE", "{\"status\":1,\"data\":{\"maxCount\":7,\"currCount\":5,\"minMaxCount\":7,\"used\":true,\"discontinuous\":false}}" } }))
		{
			excess = Open();
			blessing = excess.GetComponentInChildren<BlessingManager>();
			Harness.Until(() => blessing.count.text != "");
			Assert.Equal("5/7", blessing.count.text);
			Assert.False(blessing.startBlessing.GetComponent<BoxCollider>().enabled);
			int sent = Harness.Received("BLESSING_PRIZE");
			GameObject.Find("BlessingManager").SendMessage("GetPrize");
			EngineLoop.RunFrames(10);
			Assert.Equal(sent, Harness.Received("BLESSING_PRIZE"));
		}

		// shown again, unused: the server refuses the prize
		using (new AnswerServer(new Dictionary<string, string> { { "BLESSING_PRIZE", "{\"status\":0,\"errorCode\":14352}" } }))
		{
			excess.SetVisible(false);
			excess.SetVisible(true);
			Harness.Until(() => blessing.startBlessing.GetComponent<BoxCollider>().enabled);
			Assert.Equal("3/7", blessing.count.text);
			GameObject.Find("BlessingManager").SendMessage("GetPrize");
			Harness.Until(() => Prompts().Contains("The blessing could not be received."));
			// After a refused prize, start stays enabled, so the player can try again.
			Assert.True(blessing.startBlessing.GetComponent<BoxCollider>().enabled);
		}
	}

	[Fact]
	public void ReadyGiftWithoutANextOneShowsNoCountdown()
	{
		// A prize is ready and hasNext is false, so there is no countdown to show.
		using (new AnswerServer(new Dictionary<string, string> { { "COMPOTE_STATE", "{\"status\":1,\"data\":{\"hasPrize\":true,\"hasNext\":false,\"time\":0}}" } }))
		{
			CompoteManager gift = Open().GetComponentInChildren<CompoteManager>();
			Harness.Until(() => gift.prompt.text != "");
			Assert.Equal("No more gifts today.", gift.prompt.text);
			Assert.Equal("", gift.mTime.text);
			Assert.True(gift.prize.gameObject.activeSelf);
			EngineLoop.RunSeconds(5);
			// Five seconds later the time is still blank, so no countdown has started.
			Assert.Equal("", gift.mTime.text);

			GameObject.Find("CompoteManager").SendMessage("GetPrize");
			// A ready gift can still be collected.
			Harness.Until(() => Prompts().Contains("Gold x500"));
		}
	}
}
