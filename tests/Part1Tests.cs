// Part 1 (TALVENOPart1Controller) on the menu frame and the game-server stand-in.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class Part1Tests
{
    /// <summary>
    /// Set by each BuildMenu, so it always points at the current menu's Part_1; the talent test
    /// calls startXQHelp on it.
    /// </summary>
    static TALVENOPart1Controller part1;

    // a launched player (guide at the given step) entering the menu: the menu frame, Part_1, Part_2 and Part_6
    static void Menu(TALVENO_HELP_STATE help, Action before = null)
    {
        LaunchTests.Launch(false, SystemLanguage.English, LaunchTests.NewDataFolder());
        // The menu is built only once the launch has the login notice from the server; the values
        // set next are the defaults every test starts from.
        Harness.Until(() => onApplicationLaunched.noticeController.notice_login != null, what: "notice");
        TALVENOHelpManager.self.helpIndex = help;
        onApplicationLaunched.playerController.ur_level = 25;
        onApplicationLaunched.playerController.ur_power = 100;
        onApplicationLaunched.petController.hasBeenExtendedTeam = true;
        // The callback runs after those defaults and before the menu is built, so it can override
        // them, e.g. level 19 for the arena check or an unextended team.
        if (before != null) before();
        BuildMenu();
        Harness.Frames(3);
    }

    static void BuildMenu()
    {
        Application.LoadLevel("Menu2_");
        // Part_1 is looked up right after LoadLevel, so it must exist without a frame passing.
        part1 = GameObject.Find("Part_1").GetComponent<TALVENOPart1Controller>();
    }

    static TALVENO_HELP_STATE Step()
    {
        return TALVENOHelpManager.self.helpIndex;
    }

    // the guide character's message shows, then the player taps it away
    static void Dismiss(string message)
    {
        // Two seconds pass before the check; the message is passed to Assert.True so a failure
        // names the missing text.
        Harness.Seconds(2f);
        Assert.True(Shows(message), message);
        Harness.Tap("TALVENOHelpWoman", "OnClick");
    }

    static string Title()
    {
        GameObject t = GameObject.Find("SQYUIController(Clone)/Title/lab_Title");
        // Empty when no title label exists, which the tests read as being on the main view.
        return t == null ? string.Empty : t.GetComponent<MDSQYText>().text;
    }

    static bool Shows(string text)
    {
        // A substring match over every text object in the scene, so a longer label containing the
        // text also counts.
        return UnityEngine.Object.FindObjectsOfType<MDSQYText>().Any(t => t.text.Contains(text));
    }

    static string[] Requests()
    {
        lock (ServerFixture.Server.Received)
            return ServerFixture.Server.Received.Select(r => r.Split(' ')[0]).ToArray();
    }

    static int Count(string type)
    {
        return Requests().Count(r => r == type);
    }

    // the login notice's OK, then the aim info's
    static void Ok()
    {
        // The login notice is dismissed first, then the aim info, which starts whatever follows
        // it.
        Harness.Tap("Announcement(Clone)", "OnBtnOk");
        Harness.Tap("AimInfoUI(Clone)", "OnBtnOk");
    }

    static void Button(int index)
    {
        // A second passes before each tap so the previous screen change has finished.
        Harness.Seconds(1f);
        Harness.Tap("TALVENOMainView", "ButtonOnClick", index);
    }

    static void Part(int index)
    {
        // The index is zero-based: Part(1) taps the button under btn_Part2 and Part(3) the one
        // under btn_Part4, while Part(0) returns to part 1.
        Harness.Tap("SQYUIController(Clone)", "OnBtnPartWithIndex", index);
        Harness.Seconds(1f);
    }

    static void Back()
    {
        Harness.Seconds(1f);
        Harness.Tap("SQYUIController(Clone)", "OnBtnBack");
        Harness.Seconds(1f);
    }

    [Fact]
    public void MainViewButtonsShowTheirScreensAndBackReturns()
    {
        Menu(TALVENO_HELP_STATE.H2S_STATE_END);
        // Each pair is a main view button index and the title its screen must show; after Back the
        // title must be empty and the main view back at zero.
        var screens = new[] {
            Tuple.Create(0, "Rewards"), Tuple.Create(7, "Pet Book"), Tuple.Create(8, "Mission Board"), Tuple.Create(9, "Game Guide"),
            Tuple.Create(11, "Recruit"), Tuple.Create(12, "Ranking"), Tuple.Create(15, "Daily Goals"), Tuple.Create(16, "Trial Ground"), Tuple.Create(20, "Level Rewards"), Tuple.Create(2, "Arena") };
        foreach (var s in screens)
        {
            Button(s.Item1);
            Harness.Until(() => Title() == s.Item2, what: "title of button " + s.Item1);
            // The ranking and daily goal texts are matched with their double spaces as shown.
            if (s.Item1 == 12) Assert.Contains("1. Drake  Lv.88", UnityEngine.Object.FindObjectsOfType<MDSQYText>().Select(t => t.text));
            if (s.Item1 == 15) Assert.True(Shows("Log in  Done") && Shows("Draw an egg  Rewarded"));
            Back();
            Assert.Equal(string.Empty, Title());
            Assert.Equal(Vector3.zero, GameObject.Find("TALVENOMainView").transform.localPosition);
        }
    }

    [Fact]
    public void SubScreensTitleTheirStateAndBackStepsOut()
    {
        Menu(TALVENO_HELP_STATE.H2S_STATE_END);
        Button(8);
        // Nested screens: each Back steps out one level, so two Backs from Missions reach the main
        // view.
        Harness.Tap("Mission(Clone)", "OnBtnSecret");
        Harness.Seconds(1f);
        Assert.Equal("Secret Mission", Title());
        Assert.True(Shows("Merge a pet"));
        Back();
        Assert.Equal("Mission Board", Title());
        Harness.Tap("Mission(Clone)", "OnBtnMission");
        Harness.Seconds(1f);
        Assert.Equal("Missions", Title());
        Back();
        Back();
        Assert.Equal(string.Empty, Title());

        Button(9);
        Harness.Tap("TALVENOGameRaidersView(Clone)/raidersList", "OnTapItem", 1);
        Harness.Seconds(1f);
        Assert.Equal("How to get strong", Title());
        Harness.Tap("SQYGRHowToStrong(Clone)/itemList", "OnTapItem", 0);
        Harness.Seconds(1f);
        Assert.Equal("Level up pets", Title());
        Back();
        Back();
        Assert.Equal("Game Guide", Title());
        Back();

        Button(7);
        Harness.Tap("TALVENOPetIllustrations(Clone)/petList", "OnTapItem", 0);
        Harness.Seconds(1f);
        Assert.Equal("Flame Pup", Title());
        Assert.True(Shows("A fiery pup"));
        Back();
        Assert.Equal("Pet Book", Title());

        Back();
        Button(11);
        Harness.Seconds(1f);
        Harness.Tap("SQYUIController(Clone)", "OnBtnRank");
        Harness.Seconds(1f);
        Assert.Equal("Invite", Title());
        Back();
        Assert.Equal("Recruit", Title());
    }

    [Fact]
    public void SideMenuSlidesAndLeavingThePartTidiesItsScreens()
    {
        Menu(TALVENO_HELP_STATE.H2S_STATE_END);
        // Button 13 twice slides the side menu out to x 3.759 and back to x 7.947, compared to
        // three decimals; button 200 only calls onLaunchPlayerPopup.
        Button(13);
        Harness.Seconds(1f);
        Assert.Equal(3.759265f, GameObject.Find("TALVENOMainView/Menu_item").transform.localPosition.x, 3);
        Button(13);
        Harness.Seconds(1f);
        Assert.Equal(7.947034f, GameObject.Find("TALVENOMainView/Menu_item").transform.localPosition.x, 3);
        Button(200);
        lock (Device.UnityPlayerActivity.Calls)
            Assert.Contains("onLaunchPlayerPopup()", Device.UnityPlayerActivity.Calls);

        Button(0);
        Harness.Seconds(1f);
        Assert.Equal("Rewards", Title());
        // Tapping part 1 while inside it closes Rewards and brings back the main view.
        Harness.Tap("SQYUIController(Clone)", "OnBtnPartWithIndex", 0);
        Harness.Seconds(1f);
        Assert.Equal(string.Empty, Title());
        Assert.Equal(Vector3.zero, GameObject.Find("TALVENOMainView").transform.localPosition);

        Button(7);
        Harness.Seconds(1f);
        // Going to part 2 destroys the pet book, and returning to part 1 shows the main view
        // without recreating it.
        Harness.Tap("SQYUIController(Clone)", "OnBtnPartWithIndex", 1);
        Harness.Frames(2);
        Assert.Null(GameObject.Find("TALVENOPetIllustrations(Clone)"));
        Harness.Tap("SQYUIController(Clone)", "OnBtnPartWithIndex", 0);
        Harness.Seconds(1f);
        Assert.Equal(string.Empty, Title());
        Assert.NotNull(GameObject.Find("TALVENOMainView"));
        Assert.Null(GameObject.Find("TALVENOPetIllustrations(Clone)"));
    }

    [Fact]
    public void WaitingLevelRewardsBringTheirButtonAndScreen()
    {
        Menu(TALVENO_HELP_STATE.H2S_STATE_END);
        Assert.Null(GameObject.Find("TALVENOMainView/btn_NewLevel"));
        // The level reward button appears only after a GET_REWARD_LIST answer, so the test sends
        // one itself and waits for it.
        onApplicationLaunched.networkEngine.httpEngine.sendHttpRequest(RequestFactory.instanceHttpRequest(RequestType.GET_REWARD_LIST, new CommonParam(1)));
        Harness.Until(() => GameObject.Find("TALVENOMainView/btn_NewLevel") != null, what: "level reward button");
        Button(20);
        Harness.Seconds(1f);
        Assert.Equal("Level Rewards", Title());
        Assert.True(Shows("Level 10 reward"));
    }

    [Fact]
    public void PvpNeedsLevelTwentyThenAsksForItsBaseInfo()
    {
        Menu(TALVENO_HELP_STATE.H2S_STATE_END, () => onApplicationLaunched.playerController.ur_level = 19);
        // Counting before the tap keeps requests from the launch out of the check: at level 19
        // none is sent, at 20 exactly one.
        int before = Count("PVP_BASE_INFO");
        Button(2);
        Harness.Frames(2);
        Assert.True(Shows("The arena opens at level 20."));
        Assert.Equal(before, Count("PVP_BASE_INFO"));

        onApplicationLaunched.playerController.ur_level = 20;
        Button(2);
        Harness.Until(() => Title() == "Arena", what: "arena");
        Assert.Equal(before + 1, Count("PVP_BASE_INFO"));
        Harness.Seconds(1f);
        // One frame is enough for the ranking screen to take the title.
        Harness.Tap("SQYUIController(Clone)", "OnBtnRank");
        Harness.Frames(1);
        Assert.Equal("Arena Ranking", Title());
        Back();
        Assert.Equal("Arena", Title());
    }

    [Fact]
    public void SignedInPlayerSendsLevelAchievementsAndLeaderboardOnly()
    {
        // Calls are cleared first so only this launch's device calls are checked.
        Device.UnityPlayerActivity.Calls.Clear();
        Menu(TALVENO_HELP_STATE.H2S_STATE_END, () =>
        {
            // The sign-in, level 120, experience 5000 and pet box 200 are set before the menu
            // loads; the menu must send the experience to the leaderboard and two achievements
            // joined by "||", and none naming overlord or ruler.
            GooglePlusAccountManager.getInstance().SendMessage("GooglePlusSignInCallback", "{\"id\":\"p1\"}");
            onApplicationLaunched.playerController.ur_level = 120;
            onApplicationLaunched.playerController.ur_exp = 5000;
            onApplicationLaunched.playerController.ur_petBox = 200;
        });
        lock (Device.UnityPlayerActivity.Calls)
        {
            Assert.Contains("onUpdateXpLeaderBoard(5000)", Device.UnityPlayerActivity.Calls);
            Assert.Contains("onUpdateAchievements(achievement_expert_tactician||achievement_space_dominator)", Device.UnityPlayerActivity.Calls);
            Assert.DoesNotContain(Device.UnityPlayerActivity.Calls, c => c.Contains("overlord") || c.Contains("ruler"));
        }
    }

    [Fact]
    public void LoginPopupsFollowEachOtherToTheBannerBoard()
    {
        Menu(TALVENO_HELP_STATE.H2S_STATE_END);
        Assert.True(Shows("Welcome back! New events are waiting."));

        // Each popup's close starts the next: notice and aim info, day reward, limited-time event,
        // monthly reward, then the banner board.
        Ok();
        Harness.Until(() => GameObject.Find("TALVENODailyRewardView(Clone)") != null, what: "day reward");
        Assert.True(Shows("You have logged in 3 days in a row."));
        Assert.NotNull(GameObject.Find("pblotterytest(Clone)"));

        Harness.Tap("TALVENODailyRewardView(Clone)", "OnBtnOk");
        Harness.Until(() => GameObject.Find("TALVENOLimitedTimeEventView(Clone)") != null, what: "limited-time event");
        Assert.True(Shows("1200 stones!"));

        Harness.Tap("TALVENOLimitedTimeEventView(Clone)", "OnBtnCancel");
        Harness.Until(() => GameObject.Find("TALVENOMonthlyRewardEventView(Clone)") != null, what: "monthly reward");
        Harness.Until(() => Title() == "Notice Board", what: "banner board");
        string[] order = Requests().Where(r => r == "CONTINUOUS_DAY_REWARD" || r == "LIMITED_TIME_EVENT" || r == "MONTHLY_REWARD").ToArray();
        // Only the last three of these types are compared, so requests from earlier in the run are
        // ignored: with five found, Skip(2) keeps the last three.
        Assert.Equal(new[] { "CONTINUOUS_DAY_REWARD", "LIMITED_TIME_EVENT", "MONTHLY_REWARD" }, order.Skip(order.Length - 3));
    }

    [Fact]
    public void LoginPopupsWithNothingToShowSkipToTheMainView()
    {
        // Answers with a greeting, an empty day reward, one offer entry and a monthly entry marked
        // rewarded; the menu must ask all four in order yet open none of their views.
        var answers = new System.Collections.Generic.Dictionary<string, string> {
            { "NOTICE", "{\"status\":1,\"notice_login\":\"Hi\"}" }, { "CONTINUOUS_DAY_REWARD", "{\"status\":1}" },
            { "LIMITED_TIME_EVENT", "{\"status\":1,\"data\":[{\"pid\":\"x\",\"stone\":5,\"eTime\":\"2001-01-01 00:00:00\"}]}" },
            { "MONTHLY_REWARD", "{\"status\":1,\"data\":[{\"day\":3,\"stone\":50,\"rewarded\":\"true\"}]}" } };
        using (AnswerServer server = new AnswerServer(answers))
        {
            Menu(TALVENO_HELP_STATE.H2S_STATE_END);
            Ok();
            Harness.Until(() => GameObject.Find("TALVENOMainView").transform.localPosition == Vector3.zero, what: "main view");
            lock (server.Answered)
                Assert.Equal(new[] { "NOTICE", "CONTINUOUS_DAY_REWARD", "LIMITED_TIME_EVENT", "MONTHLY_REWARD" }, server.Answered);
        }
        Assert.Null(GameObject.Find("TALVENODailyRewardView(Clone)"));
        Assert.Null(GameObject.Find("TALVENOLimitedTimeEventView(Clone)"));
        Assert.Null(GameObject.Find("TALVENOMonthlyRewardEventView(Clone)"));
    }

    [Fact]
    public void ErrorsStopAtTheDayRewardButAFailedOfferGoesOnToTheMonthlyReward()
    {
        Menu(TALVENO_HELP_STATE.H2S_STATE_END);
        // A failed day reward ends the chain: after a second the day reward view is still absent.
        var answers = new System.Collections.Generic.Dictionary<string, string> { { "CONTINUOUS_DAY_REWARD", "{\"status\":0,\"errorCode\":1050}" } };
        using (AnswerServer server = new AnswerServer(answers))
        {
            Ok();
            Harness.Until(() => server.Answered.Count == 1, what: "day reward");
            Harness.Seconds(1f);
        }
        Assert.Null(GameObject.Find("TALVENODailyRewardView(Clone)"));

        // A second launch and menu, where only the limited-time offer fails; the chain still
        // reaches the monthly reward, which OnBtnClose removes at once.
        Menu(TALVENO_HELP_STATE.H2S_STATE_END);
        answers = new System.Collections.Generic.Dictionary<string, string> {
            { "CONTINUOUS_DAY_REWARD", "{\"status\":1}" }, { "LIMITED_TIME_EVENT", "{\"status\":0,\"errorCode\":1050}" } };
        using (AnswerServer server = new AnswerServer(answers))
        {
            Ok();
            Harness.Until(() => GameObject.Find("TALVENOMonthlyRewardEventView(Clone)") != null, what: "monthly reward");
        }
        Assert.True(Shows("Day 14 of the month: 50 stones"));
        Harness.Tap("TALVENOMonthlyRewardEventView(Clone)", "OnBtnClose");
        Assert.Null(GameObject.Find("TALVENOMonthlyRewardEventView(Clone)"));
    }

    [Fact]
    public void LoginPopupsStopWhenTheServerIsDown()
    {
        Menu(TALVENO_HELP_STATE.H2S_STATE_END);
        int limited = Count("LIMITED_TIME_EVENT");
        // The server restarts in finally on the same port even if the test fails, so later tests
        // can reach it.
        ServerFixture.Server.Stop();
        try
        {
            Ok();
            // Eight seconds let the notice requests fail; no day reward view opens and no further
            // LIMITED_TIME_EVENT is sent.
            Harness.Seconds(8f);
        }
        finally
        {
            ServerFixture.Server.Start(ServerFixture.Port);
        }
        Assert.Null(GameObject.Find("TALVENODailyRewardView(Clone)"));
        Assert.Equal(limited, Count("LIMITED_TIME_EVENT"));
    }

    [Fact]
    public void AimInfoInTheGuideGoesStraightToTheMainView()
    {
        // With the guide at the talent start, the aim info's OK goes to the main view without
        // asking for the day reward.
        Menu(TALVENO_HELP_STATE.HS_Talent_Start);
        int day = Count("CONTINUOUS_DAY_REWARD");
        Ok();
        Harness.Seconds(1f);
        Assert.Equal(day, Count("CONTINUOUS_DAY_REWARD"));
        Assert.Equal(Vector3.zero, GameObject.Find("TALVENOMainView").transform.localPosition);
    }

    [Theory]
    [InlineData(EPVPBattleType.Normal, "PVP_CALC", true)]
    [InlineData(EPVPBattleType.Friend, "PVP_FRIEND_CALC", false)]
    [InlineData(EPVPBattleType.Revenge, "PVP_REVENGE_CALC", true)]
    public void PvpResultIsSentForItsTypeAndShown(EPVPBattleType type, string request, bool win)
    {
        Menu(TALVENO_HELP_STATE.H2S_STATE_END);
        // The count taken after the menu loads must rise by exactly one for the battle type's
        // request.
        int before = Count(request);
        PvpBattle(type, win);
        Harness.Until(() => Title() == "Battle Result", what: "result page");
        Assert.Equal(before + 1, Count(request));
        // the battle stand-in's opponent 2 in battle 1
        lock (ServerFixture.Server.Received)
            Assert.EndsWith("\"result\":[2,1," + (win ? 1 : 0) + "]}", ServerFixture.Server.Received.Last(r => r.StartsWith(request + " ")));
        Assert.True(Shows(win ? "Victory! +12 points" : "Defeat. -5 points"));
        Assert.True(Shows("Rival"));
    }

    [Fact]
    public void PvpGuideBattleFinishesWithoutTheServer()
    {
        Menu(TALVENO_HELP_STATE.H2S_STATE_END);
        // With IsPvPHelp set, no PVP_ request follows the battle, the result page still shows, and
        // the flag is cleared afterwards.
        int before = Requests().Length;
        // the PVP guide's battle (the guide that marks it is not part of this program)
        PVPDataManager.Instance.IsPvPHelp = true;
        PvpBattle(EPVPBattleType.Normal, true);
        Harness.Seconds(1f);
        Assert.Equal("Battle Result", Title());
        Assert.DoesNotContain(Requests().Skip(before), r => r.StartsWith("PVP_"));
        Assert.False(PVPDataManager.Instance.IsPvPHelp);
    }

    // a PVP battle in the Game scene, ended through the battle stand-in
    static void PvpBattle(EPVPBattleType type, bool win)
    {
        EmptyLoad.Load("Game");
        Harness.Frames(1);
        // The battle type is passed as its int value to the Battle object's win or loss handler.
        Harness.Tap("Battle", win ? "PvpWin" : "PvpLose", (int)type);
        Harness.Frames(3);
    }

    [Fact]
    public void FirstTrialBattleRunsWithoutTheServerAndItsWinLeadsToPart2()
    {
        Device.UnityPlayerActivity.Calls.Clear();
        Menu(TALVENO_HELP_STATE.HS_RegistorEnd);
        // Loading the menu at HS_RegistorEnd moves the guide to HS_DungonsUINew1 and puts the
        // arrow under the first dungeon button.
        Assert.Equal(TALVENO_HELP_STATE.HS_DungonsUINew1, Step());
        Harness.Seconds(1f);
        Assert.Same(GameObject.Find("TALVENOMainView/GT_CommonDungeon").transform, GameObject.Find("HelpArrow").transform.parent);

        // the arrow on the first dungeon brings the player to its floors
        Button(4);
        Harness.Seconds(1f);
        // Single fails unless exactly one cell shows its Help child; the floor screen's tap uses
        // the first such cell.
        UnityEngine.Object.FindObjectsOfType<SQYUIAdventure>().Single(c => c.transform.FindChild("Help").gameObject.activeSelf).SendMessage("OnClickHelp");
        Assert.Equal(TALVENO_HELP_STATE.HS_DungonsUINew11, Step());
        Harness.Seconds(1f);
        UnityEngine.Object.FindObjectsOfType<SQYUIAdventure>().First(c => c.transform.FindChild("Help").gameObject.activeSelf).SendMessage("OnClickHelp");
        Harness.Seconds(1f);
        Assert.Equal(TALVENO_HELP_STATE.HS_Helper1, Step());
        Assert.True(Shows("Luna"));

        // Requests are counted here so the checks below see only what the guided battle sends: no
        // ENTER_DUNGEONS or COMPLETE_DUNGEONS.
        int before = Requests().Length;
        Harness.Tap("TALVENOHelperListView(Clone)/HelperList", "OnTapItem", 0);
        Harness.Seconds(1f);
        Assert.Equal(TALVENO_HELP_STATE.HS_HelperConfirm, Step());
        Harness.Tap("TALVENOFightConfirmation(Clone)", "OnBtnConfirm");
        Harness.Frames(3);
        Assert.Equal("Game", Application.loadedLevelName);
        lock (Device.UnityPlayerActivity.Calls)
            Assert.Contains(Device.UnityPlayerActivity.Calls, c => c.Contains("DT_TUTORIAL_PART1_END"));

        // the trial battle is won: back in the menu its reward comes without the server
        Harness.Tap("Battle", "Win");
        Harness.Frames(3);
        Assert.Equal(TALVENO_HELP_STATE.HS_FightWin1, Step());
        Assert.DoesNotContain(Requests().Skip(before), r => r == "ENTER_DUNGEONS" || r == "COMPLETE_DUNGEONS");
        Dismiss("Well done! You won your first battle.");
        Assert.Equal(TALVENO_HELP_STATE.HS_FightWin2, Step());
        Dismiss("Every win brings experience and coins.");
        // After a second and a half the help tool exists and an arrow points at the fight result's
        // control.
        Harness.Seconds(1.5f);
        Assert.True(BanHelpTool.HasInstance);
        Assert.NotNull(GameObject.Find("TALVENOFightWin(Clone)/GT_FightWin/HelpArrow"));
        Back();
        // Back leads to HS_WillToPart2, part 2 to HS_WillToPart1, and part 1 to HS_Part1Main2, the
        // step the second trial test starts from.
        Assert.Equal(TALVENO_HELP_STATE.HS_WillToPart2, Step());
        Assert.NotNull(GameObject.Find("SQYUIController(Clone)/Bottom/btn_Part2/HelpArrow"));
        Part(1);
        Assert.Equal(TALVENO_HELP_STATE.HS_WillToPart1, Step());
        Part(0);
        Assert.Equal(TALVENO_HELP_STATE.HS_Part1Main2, Step());
        Assert.DoesNotContain(Requests().Skip(before), r => r == "ENTER_DUNGEONS" || r == "COMPLETE_DUNGEONS");
    }

    // a tap on the one adventure cell with the guide's arrow; its title
    static string TapArrow()
    {
        // Single throws unless the guide marks exactly one adventure cell, so a missing or doubled
        // arrow fails the test.
        SQYUIAdventure cell = UnityEngine.Object.FindObjectsOfType<SQYUIAdventure>().Single(c => c.transform.FindChild("Help").gameObject.activeSelf);
        cell.SendMessage("OnClickHelp");
        return cell.transform.FindChild("lab_Title").GetComponent<MDSQYText>().text;
    }

    [Fact]
    public void SecondTrialBattleEndsWithTheMergeStep()
    {
        Device.UnityPlayerActivity.Calls.Clear();
        Menu(TALVENO_HELP_STATE.HS_Part1Main2);
        Button(4);
        Harness.Seconds(1f);
        Assert.Equal("Ember Cave", TapArrow());
        Harness.Seconds(1f);
        UnityEngine.Object.FindObjectsOfType<SQYUIAdventure>().First(c => c.transform.FindChild("Help").gameObject.activeSelf).SendMessage("OnClickHelp");
        Harness.Seconds(1f);
        int before = Requests().Length;
        Harness.Tap("TALVENOHelperListView(Clone)/HelperList", "OnTapItem", 0);
        Harness.Seconds(1f);
        Harness.Tap("TALVENOFightConfirmation(Clone)", "OnBtnConfirm");
        Harness.Frames(3);
        Assert.Equal("Game", Application.loadedLevelName);
        lock (Device.UnityPlayerActivity.Calls)
            Assert.Contains(Device.UnityPlayerActivity.Calls, c => c.Contains("DT_TUTORIAL_PART2_END"));

        Harness.Tap("Battle", "Win");
        Harness.Frames(3);
        // Winning the second trial brings the merge message and HS_WillMerge; visiting part 2 then
        // moves on to HS_TryDungeons.
        Dismiss("Your pets can grow stronger. Let's merge them!");
        Assert.Equal(TALVENO_HELP_STATE.HS_WillMerge, Step());
        Back();
        Assert.NotNull(GameObject.Find("SQYUIController(Clone)/Bottom/btn_Part2/HelpArrow"));
        Part(1);
        Assert.Equal(TALVENO_HELP_STATE.HS_TryDungeons, Step());
        Part(0);
        Button(4);
        // The guide now marks Tide Shore and, inside it, Shell Beach.
        Assert.Equal("Tide Shore", TapArrow());
        Harness.Seconds(1f);
        Assert.Equal("Shell Beach", UnityEngine.Object.FindObjectsOfType<SQYUIAdventure>().Single(c => c.transform.FindChild("Help").gameObject.activeSelf).transform.FindChild("lab_Title").GetComponent<MDSQYText>().text);
        Assert.DoesNotContain(Requests().Skip(before), r => r == "ENTER_DUNGEONS" || r == "COMPLETE_DUNGEONS");
    }

    [Fact]
    public void TalentAndEggStepsFollowTheCharacter()
    {
        Menu(TALVENO_HELP_STATE.HS_WillTalent);
        // Calling startXQHelp(0) at HS_WillTalent starts the talent steps at HS_Talent_Start.
        part1.startXQHelp(0);
        Assert.Equal(TALVENO_HELP_STATE.HS_Talent_Start, Step());
        Dismiss("Open the talent screen and pick a talent.");
        Harness.Seconds(1.5f);
        Assert.True(BanHelpTool.HasInstance);

        Harness.Tap("SQYUIController(Clone)", "OnBtnTalent");
        Harness.Frames(1);
        Assert.Equal(TALVENO_HELP_STATE.HS_Talent_TalentConfirm, Step());
        Harness.Tap("TALVENOTalentView(Clone)", "OnBtnChooseTalent");
        Assert.Equal(TALVENO_HELP_STATE.HS_Talent_End, Step());
        Dismiss("Your talent is learned.");
        Assert.Equal(TALVENO_HELP_STATE.HS_GetEgg_Start, Step());
        Dismiss("Now let's get a new pet from an egg!");
        Assert.NotNull(GameObject.Find("SQYUIController(Clone)/Bottom/btn_Part4/HelpArrow"));
        Part(3);
        Harness.Tap("SlotMachine2(Clone)", "requestSuperEgg");
        // The super egg request moves the guide to H2S_PlayCG; the lever pull then closes the
        // machine.
        Harness.Until(() => Step() == TALVENO_HELP_STATE.H2S_PlayCG, what: "egg drawn");
        SlotMachineTests.PullLever();
        Harness.Until(() => GameObject.Find("SlotMachine2(Clone)") == null, what: "machine gone");
        Part(0);
        Dismiss("You know the basics now.");
        Assert.Equal(TALVENO_HELP_STATE.HS_CommonDungeons1, Step());
        // The text shows right after the last message and is gone after five and a half seconds.
        Assert.True(Shows("Kan.ogg"));
        Harness.Seconds(5.5f);
        Assert.False(Shows("Kan.ogg"));
    }

    [Fact]
    public void ExtendingTheTeamLetsButton2ThroughAndIsKept()
    {
        // With the team not extended, button 2 opens the extension view; after its OK, the same
        // button reaches the arena's level check instead.
        Menu(TALVENO_HELP_STATE.H2S_STATE_END, () => { onApplicationLaunched.petController.hasBeenExtendedTeam = false; onApplicationLaunched.playerController.ur_level = 10; });
        Button(2);
        Harness.Tap("TALVENOExtendPetBoxNumberView(Clone)", "OnBtnOk");
        Harness.Until(() => GameObject.Find("TALVENOExtendPetBoxNumberView(Clone)") == null, what: "extension");
        Button(2);
        Harness.Frames(2);
        Assert.True(Shows("The arena opens at level 20."));

        // the returning player
        LaunchTests.Launch(false, SystemLanguage.English, EngineSettings.PersistentDataPath);
        TALVENOHelpManager.self.helpIndex = TALVENO_HELP_STATE.H2S_STATE_END;
        onApplicationLaunched.playerController.ur_level = 20;
        BuildMenu();
        Button(2);
        Harness.Until(() => Title() == "Arena", what: "arena");
    }
}
