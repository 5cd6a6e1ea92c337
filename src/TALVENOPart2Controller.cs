using UnityEngine;

// Part 2, the pets: team, selling and merging (SQYUIController.ViewToTeam / ViewToSellPet / ViewToMergePet).
public class TALVENOPart2Controller : TALVENOPartBaseController
{
    public static TALVENOPart2Controller part2Ctrl;

    void Awake()
    {
        part2Ctrl = this;
    }

    public void popUpExtendTeamWindow()
    {
        TALVENOExtendPetBoxNumberView.CreateExtendView().ShowAlertView();
    }

    public override string getTitle()
    {
        return StringsController.GetString(90402);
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
