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
        // the guide: after a look at the pets, back to part 1 for the next trial
        TALVENOHelpManager help = TALVENOHelpManager.self;
        if (help.helpIndex == TALVENO_HELP_STATE.HS_WillToPart2 || help.helpIndex == TALVENO_HELP_STATE.HS_WillMerge)
        {
            help.helpIndex = help.helpIndex == TALVENO_HELP_STATE.HS_WillToPart2 ? TALVENO_HELP_STATE.HS_WillToPart1 : TALVENO_HELP_STATE.HS_TryDungeons;
            SQYUIController.uiCtrlInstance.showButtonHelp(0);
        }
    }

    public override int OnBack()
    {
        SQYUIController.uiCtrlInstance.OnBtnPartWithIndex(0);
        return 0;
    }
}
