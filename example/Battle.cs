// Stand-in for the battle (the Game scene), which is not part of this program: a tap ends it the way the menu
// expects it back (the data manager holding the result, a PVP battle's backup kept), then Menu2_ loads.
using UnityEngine;

public class Battle : MonoBehaviour
{
    void Win() { Leave(true); }

    void Lose() { Leave(false); }

    // a PVP battle of the given type (0 normal, 1 friend, 2 revenge), won or lost
    void PvpWin(int type) { Pvp(type, true); }

    void PvpLose(int type) { Pvp(type, false); }

    void Pvp(int type, bool win)
    {
        BanBattle.g_B_UseBall = false;
        PVPSaveInformation.Instance.backup = new PVPBackupData { info = new PVPOpponentInfo { ur_id = 2, name = "Rival", level = 30 }, battleID = 1, type = (EPVPBattleType)type, win = 12, lose = 5 };
        Leave(win);
    }

    void Leave(bool win)
    {
        TALVENODataManager data = TALVENODataManager.getInstance();
        data.mViewState = TALVENODataManager.VIEW_DATAS.GAME_2_MENU;
        data.b_AdventureSuccess = win;
        if (!win) data.mGameState = TALVENODataManager.GAME_DATA.AdventureFail;
        EmptyLoad.Load("Menu2_");
    }
}
