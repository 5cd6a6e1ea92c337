using System.Collections.Generic;

// What the menu and the battle hand each other across scenes: the adventure chosen, the battle's
// answer and, when the battle leaves (mViewState GAME_2_MENU), its result; pending iOS receipts.
public class TALVENODataManager
{
    public enum VIEW_DATAS
    {
        NONE,
        GAME_2_MENU,
    }

    public enum GAME_DATA
    {
        NONE,
        AdventureFail,
    }

    private static TALVENODataManager instance;

    public Dungeons mDungones;
    public SubDungeons mSubDungones;
    public int mSubDungonesID;
    public Player curFriendHelper;
    public Pet mHelperPet;
    public BattleResponse curBattleResp;
    public bool bYiZhiChan;
    public int mOldPlayerLevel;
    public bool bHasShowSharedView;

    public VIEW_DATAS mViewState = VIEW_DATAS.NONE;
    public GAME_DATA mGameState = GAME_DATA.NONE;
    public bool b_AdventureSuccess;

    public List<string> lstProductID = new List<string>();
    public List<string> lstRecepit = new List<string>();

    public static TALVENODataManager getInstance()
    {
        if (instance == null)
        {
            instance = new TALVENODataManager();
        }
        return instance;
    }
}
