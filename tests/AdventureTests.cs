// The adventure in part 1, from main view button 4 to the win view and back, on the game-server stand-in.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class AdventureTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every test, and each test
    /// starts from a new data folder with the same player.
    /// </summary>
    public AdventureTests()
    {
        LaunchTests.Launch(false, SystemLanguage.English, LaunchTests.NewDataFolder());
        // The tests build on these values: level 10, which the stamina check treats as holding 50;
        // 45 stamina; 100 stones; and a pet box of 50.
        onApplicationLaunched.playerController = new PlayerController { ur_id = 7, ur_level = 10, ur_power = 45, ur_stone = 100, ur_petBox = 50 };
        TALVENOHelpManager.self.helpIndex = TALVENO_HELP_STATE.H2S_STATE_END;
        Application.LoadLevel("Menu2_");
        EngineLoop.RunFrames(2);
        // Errors from launching and loading are dropped, so each test's closing check that
        // EngineLoop.Errors is empty covers only its own steps.
        EngineLoop.Errors.Clear();
    }

    static string Title()
    {
        return SQYUIController.uiCtrlInstance.transform.Find("Title/lab_Title").GetComponent<MDSQYText>().text;
    }

    static string[] Texts(string objectName)
    {
        // Inactive children are included, so labels of hidden objects count too; callers drop
        // empty texts where they need an exact list.
        return GameObject.Find(objectName).GetComponentsInChildren<MDSQYText>(true).Select(t => t.text).ToArray();
    }

    static void Tap(string objectName, string method, object arg = null)
    {
        // Every tap made through this helper is followed by a second of engine time, so a view
        // opened by the tap can be checked at once; battle taps call Harness.Tap directly and
        // advance time themselves.
        Harness.Tap(objectName, method, arg);
        EngineLoop.RunSeconds(1f);
    }

    // button 4, then the dungeon's floors; waits for the helpers the floors ask for
    static void OpenFloors(int dungeon)
    {
        Tap("TALVENOMainView", "ButtonOnClick", 4);
        Tap("DungeonsList", "OnTapItem", dungeon);
        Settle();
    }

    // lets the answers of the requests sent come in
    static void Settle()
    {
        Harness.Frames(3);
    }

    static string[] Alert()
    {
        GameObject av = GameObject.Find("TALVENOAlertView(Clone)");
        // An empty array when no alert view exists lets callers wait on Alert().Length > 0 until
        // one appears.
        return av == null ? new string[0] : av.GetComponentsInChildren<MDSQYText>(true).Select(t => t.text).ToArray();
    }

    // from the floors of Green Meadow to the Game scene with helper Borin on Windy Hill
    static void EnterWindyHill()
    {
        OpenFloors(0);
        Tap("SubDungeonsList", "OnTapItem", 1);
        Tap("HelperList", "OnTapItem", 1);
        Tap("TALVENOFightConfirmation(Clone)", "OnBtnConfirm");
        Harness.Until(() => Application.loadedLevelName == "Game");
    }

    // the battle stand-in in the Game scene ends the battle and goes back to the menu
    static void ReturnFromBattle(bool won)
    {
        Harness.Tap("Battle", won ? "Win" : "Lose");
        EngineLoop.RunFrames(2);
    }

    [Fact]
    public void AdventureFromTheDungeonListToTheWinViewAndBack()
    {
        Tap("TALVENOMainView", "ButtonOnClick", 4);
        Assert.Equal("Adventure", Title());
        // Empty labels are dropped, so the list must equal the four dungeon names in this order.
        Assert.Equal(new[] { "Green Meadow", "Ember Cave", "Tide Shore", "Sky Ruins" }, Texts("DungeonsList").Where(t => t != "").ToArray());

        Tap("DungeonsList", "OnTapItem", 0);
        Assert.Equal("Green Meadow", Title());
        string[] floors = Texts("SubDungeonsList");
        Assert.Contains("Meadow Path", floors);
        Assert.Contains("Windy Hill", floors);
        Assert.Contains("Stamina 5", floors);
        Assert.Contains("Waves 4", floors);
        Assert.Contains("Clear Teams", floors);
        Assert.Contains("Adventure Ranking", floors);
        // Old Oak is expected to be hidden here and listed after the Windy Hill win at the end of
        // the test.
        Assert.DoesNotContain("Old Oak", floors);
        Settle();

        Tap("SubDungeonsList", "OnTapItem", 1);
        // The helper list fills in only after its request is answered, so the test waits for this
        // helper's object before it checks the title.
        Harness.Until(() => GameObject.Find("Helper_20002") != null);
        Assert.Equal("Choose a Helper", Title());

        Tap("Helper_20002", "OnHold");
        Assert.Equal("Tide Turtle", Title());
        Assert.Contains("Tide Turtle", Texts("TALVENOPetInformation(Clone)"));
        // Back from the pet information is expected to return to the helper list, not to the
        // floors.
        Tap(SQYUIController.uiCtrlInstance.name, "OnBtnBack");
        Assert.Equal("Choose a Helper", Title());

        Tap("HelperList", "OnTapItem", 1);
        Assert.Equal("Ready to Fight", Title());
        Assert.Contains("Windy Hill", Texts("TALVENOFightConfirmation(Clone)"));

        // The counts are read just before the confirm, so the later checks expect exactly one more
        // ENTER_DUNGEONS and COMPLETE_DUNGEONS, whatever earlier steps sent.
        int enters = Harness.Received("ENTER_DUNGEONS"), completes = Harness.Received("COMPLETE_DUNGEONS"), adds = Harness.Received("ADD_FRIEND");
        Tap("TALVENOFightConfirmation(Clone)", "OnBtnConfirm");
        Harness.Until(() => Application.loadedLevelName == "Game");
        Assert.Equal(enters + 1, Harness.Received("ENTER_DUNGEONS"));
        Assert.True(BanBattle.g_B_UseBall);

        Harness.Tap("Battle", "Win");
        Harness.Until(() => GameObject.Find("TALVENOFightWin(Clone)") != null);
        Assert.Equal(completes + 1, Harness.Received("COMPLETE_DUNGEONS"));
        Assert.Contains("EXP +120", Texts("TALVENOFightWin(Clone)"));
        Assert.Equal("Victory", Title());

        // back: the helper, a new face, may be added as a friend
        EngineLoop.RunSeconds(1f);
        Tap(SQYUIController.uiCtrlInstance.name, "OnBtnBack");
        Assert.Contains("Add Borin as a friend?", Texts("TALVENOAddFriendView(Clone)"));
        Tap("TALVENOAddFriendView(Clone)", "OnBtnOk");
        // Both conditions matter: the floor list must be back, and ADD_FRIEND must have arrived
        // exactly once more than was counted before the fight.
        Harness.Until(() => GameObject.Find("SubDungeonsList") != null && Harness.Received("ADD_FRIEND") == adds + 1);
        EngineLoop.RunSeconds(1f);
        Assert.Equal("Green Meadow", Title());
        Assert.Contains("Old Oak", Texts("SubDungeonsList"));
        Assert.Equal("", string.Join("\n", EngineLoop.Errors));
    }

    [Fact]
    public void FloorChecksShowTheBoxStoneAndPowerAlerts()
    {
        PlayerController pc = onApplicationLaunched.playerController;
        // With a box of 0 and one pet added, the player is one pet over, which is the 1 in the
        // message; extending by 5 for 10 stones takes the box to 5 and the stones from 100 to 90.
        pc.ur_petBox = 0;
        onApplicationLaunched.petController.ownedPetsArray.Add(onApplicationLaunched.petController.getPetObject(new AssisPet { petNum = 1, lv = 1 }));
        OpenFloors(0);
        Tap("SubDungeonsList", "OnTapItem", 1);
        Assert.Contains("Your pet box is over by 1. Sell or merge pets, or extend the box.", Texts("TALVENOBoxNotEnoughView(Clone)"));
        Tap("TALVENOBoxNotEnoughView(Clone)", "OnBtnOther");
        Assert.Null(GameObject.Find("TALVENOBoxNotEnoughView(Clone)"));
        Assert.Contains("Extend your pet box by 5 for 10 stones?", Texts("TALVENOExtendPetBoxNumberView(Clone)"));
        Tap("TALVENOExtendPetBoxNumberView(Clone)", "OnBtnOk");
        Harness.Until(() => pc.ur_petBox == 5);
        Assert.Equal(90, pc.ur_stone);
        // The extension alone is expected not to open the helper list.
        Assert.Null(GameObject.Find("TALVENOHelperListView(Clone)"));

        // stones: Magma Heart costs 200
        Tap(SQYUIController.uiCtrlInstance.name, "OnBtnBack");
        Tap("DungeonsList", "OnTapItem", 1);
        Assert.Equal("Ember Cave", Title());
        // This floor costs 200 stones, more than the 90 left after the extension.
        Tap("SubDungeonsList", "OnTapItem", 2);
        Assert.Contains("You do not have enough stones.", Alert());
        Tap("TALVENOAlertView(Clone)", "OnBtnOk");
        // stamina beyond what level 10 holds (50)
        Tap("SubDungeonsList", "OnTapItem", 1);
        Assert.Contains("This floor costs more stamina than your level can hold.", Alert());
        Tap("TALVENOAlertView(Clone)", "OnBtnOk");
        // stamina the level holds but the player has not: restore it
        pc.ur_power = 2;
        Tap(SQYUIController.uiCtrlInstance.name, "OnBtnBack");
        Tap("DungeonsList", "OnTapItem", 0);
        Tap("SubDungeonsList", "OnTapItem", 1);
        Assert.Contains("Not enough stamina. Restore it with stones?", Alert());
        Assert.Null(GameObject.Find("TALVENOHelperListView(Clone)"));
        Assert.Equal("", string.Join("\n", EngineLoop.Errors));
    }

    [Fact]
    public void BackWalksEachStepHomeAndTheSwitchAndButton6ShowTheOtherLists()
    {
        OpenFloors(0);
        Tap("SubDungeonsList", "OnTapItem", 1);
        Tap("HelperList", "OnTapItem", 0);
        Assert.Equal("Ready to Fight", Title());
        // The controller's object name is read once and reused for every back and switch tap, so
        // these steps expect the same controller through all the views.
        string back = SQYUIController.uiCtrlInstance.name;
        Tap(back, "OnBtnBack");
        Assert.Equal("Green Meadow", Title());
        Tap("SubDungeonsList", "OnTapItem", 1);
        Assert.Equal("Choose a Helper", Title());
        Tap(back, "OnBtnBack");
        Assert.Equal("Green Meadow", Title());
        Tap(back, "OnBtnBack");
        Assert.Equal("Adventure", Title());

        // By the titles asserted, the switch button steps from Adventure to Training Ground, then
        // Hero Ground, then back to Adventure.
        Tap(back, "OnBtnAdventure");
        Assert.Equal("Training Ground", Title());
        Assert.Contains("Stone Yard", Texts("TJPDungeonsList"));
        Tap(back, "OnBtnAdventure");
        Assert.Equal("Hero Ground", Title());
        Assert.Contains("Hall of Heroes", Texts("YXPDungeonsList"));
        Tap("YXPDungeonsList", "OnTapItem", 0);
        Assert.Equal("Hall of Heroes", Title());
        Tap(back, "OnBtnBack");
        Assert.Equal("Hero Ground", Title());
        Tap(back, "OnBtnAdventure");
        Assert.Equal("Adventure", Title());
        Tap(back, "OnBtnBack");
        Assert.False(SQYUIController.uiCtrlInstance.transform.Find("Title").gameObject.activeSelf);

        Tap("TALVENOMainView", "ButtonOnClick", 6);
        Assert.Equal("Limited-time Adventure", Title());
        Assert.Contains("Golden Weekend", Texts("TimeDungeonsList"));
        Tap("TimeDungeonsList", "OnTapItem", 0);
        Assert.Equal("Golden Weekend", Title());
        Assert.Contains("Stamina 10", Texts("SubDungeonsList"));
        Tap("SubDungeonsList", "OnTapItem", 0);
        Tap("HelperList", "OnTapItem", 0);
        // The floor list showed Stamina 10 for this floor, while the confirmation is expected to
        // show Stamina 5.
        Assert.Contains("Stamina 5", Texts("TALVENOFightConfirmation(Clone)"));
        // As on Green Meadow, the first back goes from the confirmation to the floors and the
        // second goes to the dungeon list.
        Tap(back, "OnBtnBack");
        Tap(back, "OnBtnBack");
        Assert.Equal("Limited-time Adventure", Title());
        Tap(back, "OnBtnBack");
        Assert.False(SQYUIController.uiCtrlInstance.transform.Find("Title").gameObject.activeSelf);
        Assert.Equal("", string.Join("\n", EngineLoop.Errors));
    }

    [Fact]
    public void AfterTheFloorsComeTheClearTeamsAndTheRanking()
    {
        OpenFloors(0);
        Tap("SubDungeonsList", "OnTapItem", 3);
        Assert.Equal("Old Oak Ranking", Title());
        Assert.True(SQYUIController.uiCtrlInstance.transform.Find("btn_Rank").gameObject.activeSelf);
        Tap(SQYUIController.uiCtrlInstance.name, "OnBtnRank");
        Assert.Equal("Windy Hill Ranking", Title());
        Tap(SQYUIController.uiCtrlInstance.name, "OnBtnBack");
        Assert.Equal("Green Meadow", Title());

        Tap("SubDungeonsList", "OnTapItem", 2);
        // Clear teams arrive by request, so the wait covers both the list object and the title.
        Harness.Until(() => GameObject.Find("RaidersList") != null && Title() == "Clear Teams");
        Assert.Contains("Dana Lv.18 Storm Hawk", Texts("RaidersList"));
        Tap(SQYUIController.uiCtrlInstance.name, "OnBtnBack");
        Assert.Equal("Green Meadow", Title());
    }

    [Fact]
    public void ErrorsOfEnteringAndCompletingOfferRetry()
    {
        OpenFloors(0);
        Tap("SubDungeonsList", "OnTapItem", 1);
        Tap("HelperList", "OnTapItem", 1);
        // ServerFixture.Server is shared by all tests, so it is restarted in finally even if the
        // wait for the alert fails, and later tests find it running.
        ServerFixture.Server.Stop();
        try
        {
            Tap("TALVENOFightConfirmation(Clone)", "OnBtnConfirm");
            Harness.Until(() => Alert().Length > 0);
        }
        finally
        {
            ServerFixture.Server.Start(ServerFixture.Port);
        }
        // OK on the alert is expected to retry the enter request, which now reaches the restarted
        // server and leads into the Game scene.
        Tap("TALVENOAlertView(Clone)", "OnBtnOk");
        Harness.Until(() => Application.loadedLevelName == "Game");

        ServerFixture.Server.Stop();
        try
        {
            ReturnFromBattle(true);
            Harness.Until(() => Alert().Length > 0);
        }
        finally
        {
            ServerFixture.Server.Start(ServerFixture.Port);
        }
        // While the complete request has failed, no win view is shown; OK retries the request and
        // the win view follows.
        Assert.Null(GameObject.Find("TALVENOFightWin(Clone)"));
        Tap("TALVENOAlertView(Clone)", "OnBtnOk");
        Harness.Until(() => GameObject.Find("TALVENOFightWin(Clone)") != null);
        Assert.Equal("Victory", Title());
    }

    [Fact]
    public void ALostBattleShowsTheFailViewThatOpensTheClearTeams()
    {
        EnterWindyHill();
        int completes = Harness.Received("COMPLETE_DUNGEONS");
        ReturnFromBattle(false);
        Assert.Contains("Defeated... Make your team stronger and try again.", Texts("TALVENOAdventureFailVIew(Clone)"));
        // A lost battle is expected to send no COMPLETE_DUNGEONS at all.
        Assert.Equal(completes, Harness.Received("COMPLETE_DUNGEONS"));
        Tap("TALVENOAdventureFailVIew(Clone)", "OnBtnRaiders");
        Assert.Null(GameObject.Find("TALVENOAdventureFailVIew(Clone)"));
        Harness.Until(() => Title() == "Clear Teams");
    }

    [Fact]
    public void AWinRaisesTheTopBarAndBackReturnsToTheTrainingGroundsFloors()
    {
        Tap("TALVENOMainView", "ButtonOnClick", 4);
        Tap(SQYUIController.uiCtrlInstance.name, "OnBtnAdventure");
        Tap("TJPDungeonsList", "OnTapItem", 0);
        Settle();
        Tap("SubDungeonsList", "OnTapItem", 0);
        Tap("HelperList", "OnTapItem", 0);
        Tap("TALVENOFightConfirmation(Clone)", "OnBtnConfirm");
        Harness.Until(() => Application.loadedLevelName == "Game");
        Harness.Tap("Battle", "Win");
        Harness.Until(() => GameObject.Find("TALVENOFightWin(Clone)") != null);
        Assert.Contains("300", Texts("TopInfo"));
        Tap(SQYUIController.uiCtrlInstance.name, "OnBtnBack");
        // Back returns to the floors of Stone Yard, the training dungeon tapped at index 0, rather
        // than to Green Meadow.
        Assert.Equal("Stone Yard", Title());
        Assert.Contains("Sparring Ring", Texts("SubDungeonsList"));
    }

    [Fact]
    public void AWinThatPassesLevelTenBringsTheLevelRewards()
    {
        // Starting at level 9, the win is expected to show 10 in the top bar; once the add-friend
        // view is cancelled, btn_NewLevel appears under the main view and the Recruit view opens.
        onApplicationLaunched.playerController.ur_level = 9;
        EnterWindyHill();
        Harness.Tap("Battle", "Win");
        Harness.Until(() => GameObject.Find("TALVENOFightWin(Clone)") != null);
        Assert.Contains("10", Texts("TopInfo"));
        Tap(SQYUIController.uiCtrlInstance.name, "OnBtnBack");
        Tap("TALVENOAddFriendView(Clone)", "OnBtnCancel");
        Harness.Until(() => GameObject.Find("TALVENOMainView/btn_NewLevel") != null);
        Assert.Equal("Recruit", Title());
    }
}
