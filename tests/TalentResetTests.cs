// The talent screen's reset button (SQYTF_BottomCtrl) and dialog (TALVENOAlert_Reset) on the game-server stand-in.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test relaunches from its own fresh data folder, with no teardown.
/// </summary>
public class TalentResetTests
{
	// a returning player whose file holds learned talents, in the menu
	public TalentResetTests()
	{
		string data = LaunchTests.NewDataFolder();
		File.WriteAllText(Path.Combine(data, "PlayerPrefs.txt"), "HelpIndex\ti23\n");
		// The saved player has 20 stones, 2 free talent points and learned talents.
		File.WriteAllText(Path.Combine(data, "player.json"), "{\"ur_stone\":20,\"ur_coin\":300,\"totalGiftPoint\":2,\"giftController\":{\"learnedGift\":{\"1\":2,\"4\":1}}}");
		LaunchTests.Launch(false, SystemLanguage.English, data);
		LaunchTests.Menu();
	}

	static string Label(string name)
	{
		return GameObject.Find(name).GetComponent<MDSQYText>().text;
	}

	static SQYTF_BottomCtrl OpenScreen()
	{
		GameObject.Find("SQYUIController(Clone)").SendMessage("OnBtnTalent");
		// Two frames give the talent screen time to build.
		EngineLoop.RunFrames(2);
		return GameObject.Find("TF_Bottom").GetComponent<SQYTF_BottomCtrl>();
	}

	static GameObject TapResetAndOk()
	{
		GameObject.Find("TF_Bottom").SendMessage("OnBtnResetTalent");
		// Ten frames give the reset dialog time to appear.
		EngineLoop.RunFrames(10);
		GameObject dialog = GameObject.Find("TALVENOAlert_Reset(Clone)");
		dialog.SendMessage("OnBtnOk");
		return dialog;
	}

	[Fact]
	public void ResetFromTheScreenRefreshesPlayerAndViews()
	{
		SQYTF_BottomCtrl bottom = OpenScreen();
		// 2 points are free to assign and 4 are spent, matching the dialog's count.
		Assert.Equal("2", bottom.lab_AssignTalent.text);
		Assert.Equal("4", bottom.lab_TotalTalent.text);
		Assert.Equal("Free talent points", Label("lab_CanUseGiftPoint"));
		Assert.Equal("20", Label("TF_Stone"));
		Assert.Equal("Attack Up  Lv 2 (max 5)", Label("lab_Gifts0"));
		Assert.Equal("Critical Hit  Lv 1 (max 3)", Label("lab_Gifts3"));
		Assert.Equal("Choose a talent to see its effect.", Label("lab_Info"));

		GameObject.Find("TF_Bottom").SendMessage("OnBtnResetTalent");
		EngineLoop.RunFrames(10);
		GameObject dialog = GameObject.Find("TALVENOAlert_Reset(Clone)");
		Assert.Contains("Reset all talents? Talent points: 4", Harness.Texts(dialog));
		Assert.Contains("Resetting costs 5 stones. Every talent point comes back.", Harness.Texts(dialog));

		int before = Harness.Received("REMOVE_GIFT");
		dialog.SendMessage("OnBtnOk");
		// The test waits for the answer to update the stone label.
		Harness.Until(() => Label("TF_Stone") == "95");
		Assert.Equal(before + 1, Harness.Received("REMOVE_GIFT"));
		Assert.Equal(95, onApplicationLaunched.playerController.ur_stone);
		Assert.Equal("95", Harness.TopBar("lab_Stone"));
		Assert.Equal("0", bottom.lab_TotalTalent.text);
		// Assignable points go from 2 to 6, since the 4 spent points come back on top of the 2
		// free ones.
		Assert.Equal("6", bottom.lab_AssignTalent.text);
		EngineLoop.RunSeconds(1f);
		// The dialog closes within a second of the answer.
		Assert.Null(GameObject.Find("TALVENOAlert_Reset(Clone)"));
		Assert.Empty(EngineLoop.Errors);
	}

	[Fact]
	public void UnderFiveStonesOffersTheShopAndOkLeavesForIt()
	{
		// Four stones is below the reset cost of 5.
		onApplicationLaunched.playerController.ur_stone = 4;
		OpenScreen();
		GameObject.Find("TF_Bottom").SendMessage("OnBtnResetTalent");
		EngineLoop.RunFrames(10);
		GameObject alert = GameObject.Find("TALVENOAlertView(Clone)");
		string[] texts = Harness.Texts(alert);
		Assert.Contains("Resetting talents needs 5 stones. Go to the shop?", texts);
		Assert.Contains("Shop", texts);
		Assert.Contains("Cancel", texts);
		// With too few stones, the shop offer appears instead of the reset dialog.
		Assert.Null(GameObject.Find("TALVENOAlert_Reset(Clone)"));
		alert.SendMessage("OnBtnOk");
		EngineLoop.RunFrames(20);
		// OK closes both the alert and the talent view on the way to the shop.
		Assert.Null(GameObject.Find("TALVENOAlertView(Clone)"));
		Assert.Null(GameObject.Find("TALVENOTalentView(Clone)"));
	}

	[Fact]
	public void NoLearnedTalentSaysSo()
	{
		// Cleared after launch, so the screen opens with no learned talent.
		onApplicationLaunched.playerController.giftController.learnedGift.Clear();
		OpenScreen();
		GameObject.Find("TF_Bottom").SendMessage("OnBtnResetTalent");
		EngineLoop.RunFrames(10);
		Assert.Contains("You have not learned any talent yet.", Harness.Texts(GameObject.Find("TALVENOAlertView(Clone)")));
		Assert.Null(GameObject.Find("TALVENOAlert_Reset(Clone)"));
	}

	[Fact]
	public void ErrorAnswerShowsItsAlert()
	{
		// The error answer 1049 is shown as the no-learned-talent message, and the stones stay at
		// 20.
		using (new AnswerServer(new Dictionary<string, string> { { "REMOVE_GIFT", "{\"status\":0,\"errorCode\":1049}" } }))
		{
			OpenScreen();
			TapResetAndOk();
			Harness.Until(() => GameObject.Find("TALVENOAlertView(Clone)") != null);
		}
		Assert.Contains("You have not learned any talent yet.", Harness.Texts(GameObject.Find("TALVENOAlertView(Clone)")));
		Assert.Equal(20, onApplicationLaunched.playerController.ur_stone);
	}

	[Fact]
	public void LostConnectionShowsItsAlert()
	{
		OpenScreen();
		// The shared server is stopped. The finally block restarts it on the same port, so later
		// tests still reach it even if this one fails.
		ServerFixture.Server.Stop();
		try
		{
			TapResetAndOk();
			Harness.Until(() => GameObject.Find("TALVENOAlertView(Clone)") != null);
		}
		finally
		{
			ServerFixture.Server.Start(ServerFixture.Port);
		}
		Assert.Equal(20, onApplicationLaunched.playerController.ur_stone);
		// A lost connection also leaves the stones at 20 and shows an alert with an OK button.
		Assert.Contains("OK", Harness.Texts(GameObject.Find("TALVENOAlertView(Clone)")));
	}
}
