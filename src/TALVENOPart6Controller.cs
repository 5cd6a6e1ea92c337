using System.Collections.Generic;
using UnityEngine;

// Part 6, the other screens; it keeps the adventure-ranking floors of the normal (boss) and limited-time (common) dungeons.
public class TALVENOPart6Controller : TALVENOPartBaseController
{
    private static TALVENOPart6Controller instance;

    // Part 1 does not go on to its own screens after the monthly reward when this is set; no screen
    // of this part brings part 1 up that way, so it stays false.
    public bool fromPart6 = false;

    public List<AdventureFloor> AdventureBossList;
    public List<AdventureFloor> AdventureCommonList;

    public static TALVENOPart6Controller getInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
        AdventureBossList = DungeonsController.LoadTable<AdventureFloor>("AdventureBoss");
        AdventureCommonList = DungeonsController.LoadTable<AdventureFloor>("AdventureCommon");
    }

    public override string getTitle()
    {
        return StringsController.GetString(90406);
    }

    public override void uiWillShowPart()
    {
        SQYUIPlayer.playerInstanse.freshPlayerInfo();
        SQYUIController.uiCtrlInstance.Title_Cur2Sub();
    }

    public override int OnBack()
    {
        SQYUIController.uiCtrlInstance.OnBtnPartWithIndex(0);
        return 0;
    }
}
