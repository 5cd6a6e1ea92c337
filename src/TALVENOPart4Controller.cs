using UnityEngine;

// Part 4, the eggs: shows the slot machine (the bar's egg button, SQYUIController.ViewToEgg) and hides it on leaving.
public class TALVENOPart4Controller : TALVENOPartBaseController
{
    public override string getTitle()
    {
        return StringsController.GetString(90404);
    }

    public override void uiWillShowPart()
    {
        SQYUIPlayer.playerInstanse.freshPlayerInfo();
        SQYUIController.uiCtrlInstance.Title_Cur2Sub();
        SlotMachine2.Instance.gameObject.SetActive(true);
    }

    // a second tap on the egg button: a new machine when the last one has been used
    public override int uiResetPart()
    {
        SlotMachine2.Instance.gameObject.SetActive(true);
        return 0;
    }

    public override void uiWillHiddenPart()
    {
        if (SlotMachine2._Instance != null)
        {
            SlotMachine2._Instance.gameObject.SetActive(false);
        }
    }

    public override int OnBack()
    {
        SQYUIController.uiCtrlInstance.OnBtnPartWithIndex(0);
        return 0;
    }
}
