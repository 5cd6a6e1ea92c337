// The menu's UI layer: part switching and back, alert reporting, the scroll list's layout and tap index.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RecordingPart : TALVENOPartBaseController
{
    public static List<string> calls = new List<string>();
    public string title;
    string tag { get { return name + "."; } }
    public override string getTitle() { return title; }
    public override int OnBack() { calls.Add(tag + "OnBack"); return 0; }
    public override void uiWillShowPart() { calls.Add(tag + "WillShow"); }
    public override void uiWillHiddenPart() { calls.Add(tag + "WillHidden"); }
    public override void uiDidHiddenPart() { calls.Add(tag + "DidHidden"); }
    public override void uiDidShowPart() { calls.Add(tag + "DidShow"); }
    public override int uiResetPart() { calls.Add(tag + "Reset"); return 0; }
}

public class UILayerTests
{
    public UILayerTests()
    {
        Harness.Reset();
        onApplicationLaunched.playerController = new PlayerController();
        RecordingPart.calls.Clear();
        EngineLoop.Errors.Clear();
    }

    static string Title()
    {
        GameObject lab = GameObject.Find("lab_Title");
        return lab == null ? null : lab.GetComponent<MDSQYText>().text;
    }

    [Fact]
    public void PartSwitchRunsThePartCallsInOrderAndBackGoesToThePart()
    {
        Object.Instantiate(Resources.Load("Pack/SQYUIController")).name = "SQYUIController";
        new GameObject("Part_1").AddComponent<RecordingPart>().title = "";
        new GameObject("Part_2").AddComponent<RecordingPart>().title = "Pets";
        Harness.Frames(1);
        Assert.Equal(new[] { "Part_1.WillShow", "Part_1.DidShow" }, RecordingPart.calls);

        RecordingPart.calls.Clear();
        Harness.Tap("SQYUIController", "OnBtnPartWithIndex", 1);
        Assert.Equal(new[] { "Part_1.WillHidden", "Part_2.WillShow", "Part_1.DidHidden", "Part_2.DidShow" }, RecordingPart.calls);
        Assert.Null(GameObject.Find("Part_1"));
        SQYUIController.uiCtrlInstance.Title_Cur2Sub();
        Harness.Frames(1);
        Assert.Equal("Pets", Title());

        RecordingPart.calls.Clear();
        Harness.Tap("SQYUIController", "OnBtnPartWithIndex", 1);
        Harness.Tap("SQYUIController", "OnBtnBack");
        Assert.Equal(new[] { "Part_2.Reset", "Part_2.OnBack" }, RecordingPart.calls);

        SQYUIController.CanTouch = false;
        Harness.Tap("SQYUIController", "OnBtnBack");
        Assert.Equal(2, RecordingPart.calls.Count);
        SQYUIController.CanTouch = true;
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void ViewToStoneShopBringsUpPart3WithTheItemsOnSaleAndBackLeavesIt()
    {
        TestMenu.Build(new PlayerController { ur_id = 9 });
        Harness.Reset();
        onApplicationLaunched.playerController = new PlayerController { ur_id = 9 };
        IOSInterface.CreateIOSInterfaceObject();
        Object.Instantiate(Resources.Load("Pack/SQYUIController")).name = "SQYUIController";
        new GameObject("Part_1").AddComponent<RecordingPart>().title = "";
        new GameObject("Part_3").AddComponent<TALVENOPart3Controller>();
        Harness.Frames(1);

        SQYUIController.uiCtrlInstance.ViewToStoneShop();
        Assert.Equal(new[] { "Part_1.WillShow", "Part_1.DidShow", "Part_1.WillHidden", "Part_1.DidHidden" }, RecordingPart.calls);
        Assert.NotNull(GameObject.Find("Conntecting(Clone)"));
        // the TapJoy cell, then the items on sale less the bought first-buy item and the sold-out one
        Harness.Until(() => Object.FindObjectsOfType<QQShopBuyStoneCells>().Length == 5);
        Assert.Equal(StringsController.GetString(90403), Title());
        Assert.Null(GameObject.Find("Conntecting(Clone)"));
        lock (ServerFixture.Server.Received)
            Assert.Contains("SHOP_ON_SALE {\"ur_id\":9}", ServerFixture.Server.Received);

        Harness.Tap("SQYUIController", "OnBtnBack");
        Harness.Frames(1);
        Assert.Null(GameObject.Find("QQShopBuyStoneView"));
        Assert.NotNull(GameObject.Find("Part_1"));
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void AlertButtonsReportTheirBehaviourAndTheViewHides()
    {
        List<MDAlertBehaviour> got = new List<MDAlertBehaviour>();
        TALVENOAlertView av = TALVENOAlertView.CreateAlertView(7, new List<string> { "Not enough stamina", "Restore", "Cancel" });
        av.myAlertViewBehaviour += (ab, view) =>
        {
            got.Add(ab);
            Assert.Equal(7, view.alertTag);
            if (ab == MDAlertBehaviour.CLICK_OK || ab == MDAlertBehaviour.CLICK_CANCEL) view.hiddenView();
            else if (ab == MDAlertBehaviour.VIEW_DID_HIDDEN) Object.Destroy(view.gameObject);
        };
        av.showView();
        Harness.Seconds(0.5f);
        Assert.Equal(new[] { MDAlertBehaviour.VIEW_WILL_SHOW, MDAlertBehaviour.VIEW_DID_SHOW }, got);
        Assert.Equal("Not enough stamina", GameObject.Find("lab_Content").GetComponent<MDSQYText>().text);
        Assert.Equal("Cancel", GameObject.Find("lab_CancelTitle").GetComponent<MDSQYText>().text);

        got.Clear();
        Harness.Tap("TALVENOAlertView(Clone)", "OnBtnCancel");
        Assert.Equal(new[] { MDAlertBehaviour.CLICK_CANCEL, MDAlertBehaviour.VIEW_WILL_HIDDEN }, got);
        Harness.Seconds(0.5f);
        Assert.Equal(MDAlertBehaviour.VIEW_DID_HIDDEN, got[2]);
        Assert.True(av == null);

        TALVENOAlertView one = TALVENOAlertView.CreateAlertView(2, new[] { "Done", "OK" });
        got.Clear();
        one.myAlertViewBehaviour += (ab, view) => got.Add(ab);
        one.showView();
        Assert.Null(GameObject.Find("btn_Cancel"));
        Harness.Tap("TALVENOAlertView(Clone)", "OnBtnOk");
        Assert.Contains(MDAlertBehaviour.CLICK_OK, got);
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void ScrollListLaysTilesInRowsAndATapGivesTheTileIndex()
    {
        ScrollList list = new GameObject("list").AddComponent<ScrollList>();
        list.transform.position = new Vector3(1, 2, 0);
        list.I_Hang = 2;
        list.f_TileWidth = 3;
        list.f_TileHeight = 1.5f;
        List<int> taps = new List<int>();
        list.myOnTapDeletate += i => taps.Add(i);
        for (int i = 0; i < 3; i++)
        {
            GameObject tile = new GameObject("tile" + i);
            tile.transform.position = list.GetPos(i);
            list.AddScrollItem(tile);
        }
        list.CalculateAllBounds();
        list.UpdateHeight(true);
        Assert.Equal(new Vector3(4, 2, 0), GameObject.Find("tile1").transform.position);
        Assert.Equal(new Vector3(1, 0.5f, 0), GameObject.Find("tile2").transform.position);
        Assert.Same(list.transform, GameObject.Find("tile2").transform.parent);

        Harness.Tap("list", "OnTapItem", 2);
        Harness.Tap("list", "OnTapItem", 5);
        Assert.Equal(new[] { 2 }, taps);

        list.AllReset();
        Harness.Frames(1);
        Assert.Null(GameObject.Find("tile0"));
    }
}
