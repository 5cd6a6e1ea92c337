/*
 * Runs the first tab of the game's menu. That covers the main view and every screen reached from
 * it: dungeon lists, the sub-dungeon list, helper selection, fight confirmation, battle results,
 * PVP, missions, rankings, notices and reward popups. Each screen is a child view created on first
 * use and parked at v3_OutLocalPos; EaseEffect slides it to v3_InLocalPos, and mViewState records
 * the visible screen so OnBack, getTitle and uiResetPart can choose the matching reverse step.
 * Network work follows one pattern: register a handler on TALVENONetController, send the request,
 * show the connecting view, and have the handler unregister itself when the answer arrives. After
 * login the popups chain through these handlers: daily reward, then limited-time event, then
 * monthly reward, then notices. Entering a dungeon stores the floor and helper in
 * TALVENODataManager and loads the battle scene; on return uiWillShowPart reads that state and
 * sends the completion or PVP result request.
 */
using System.Collections.Generic;
using System;
using System.Collections;
using UnityEngine;
using System.Text;
using System.IO;

using MiniJSON;

public partial class TALVENOPart1Controller : TALVENOPartBaseController
{
    #region config variale

    /// <summary>
    /// Experience at or above this value makes updateGoogleGamePlayerProfile pass ur_exp to the
    /// activity's onUpdateXpLeaderBoard call. Below it, no experience is sent.
    /// </summary>
    private const int MIN_EXP_FOR_LEADER_BOARD = 114;
    /// <summary>
    /// A pet box capacity (ur_petBox) at or above this value appends the space dominator id to the
    /// achievement string built in updateGoogleGamePlayerProfile.
    /// </summary>
    private const int MIN_PET_BOX = 200;

    #endregion

    #region achievement varaibles

    //Leadership Achievements
    private const string achievement_space_dominator = "achievement_space_dominator";

    //Tangram Hell
    private const string achievement_hell_overlord = "achievement_hell_overlord";

    //Tangram Heaven
    private const string achievement_ruler_of_heaven = "achievement_ruler_of_heaven";

    //Tangram Tide
    private const string achievement_tide_overlord = "achievement_tide_overlord";

    //Tangram Ghost
    private const string achievement_ghostdom_ruler = "achievement_ghostdom_ruler";

    //Tactician Mastery Achievements
    private const string achievement_experienced_tactician = "achievement_experienced_tactician"; //50
    /// <summary>
    /// The tactician ids are chosen by ur_level in updateGoogleGamePlayerProfile: 50–99, 100–199,
    /// 200–299, and 300 or more. The tiers do not overlap, so at most one of the four ids is sent
    /// per call.
    /// </summary>
    private const string achievement_expert_tactician = "achievement_expert_tactician"; //100
    private const string achievement_master_tactician = "achievement_master_tactician"; // 200
    private const string achievement_grand_master_tactician = "achievement_grand_master_tactician"; //300


    #endregion

    /// <summary>
    /// 进入部落界面时，引导的第一步骤
    /// </summary>
    public const int MISSON_HELPER = 1;

    #region private variables

    /// <summary>
    /// Shared UI controller, taken from SQYUIController.uiCtrlInstance in Awake. Almost every
    /// screen switch here also updates its title, bottom bar, background, top info and rank button,
    /// so a new screen has to set these to match.
    /// </summary>
    private SQYUIController uiCtrl;

    /// <summary>
    /// Backing field for csMainView. It is public and may be assigned from outside; the property
    /// builds a new view only while this is null.
    /// </summary>
    public TALVENOMainView _csMainView;

    /// <summary>
    /// Main view built on first read. The getter creates it, parents it under this controller and
    /// parks it at v3_OutLocalPos, so the first reader still has to move it to v3_InLocalPos before
    /// it can be seen.
    /// </summary>
    public TALVENOMainView csMainView
    {
        get
        {
            if (_csMainView == null)
            {
                // The new view starts parked, which is why code paths that only read csMainView
                // before showing it also call EaseEffect or set localPosition to v3_InLocalPos.
                _csMainView = TALVENOMainView.CreateMainView();
                _csMainView.transform.parent = this.transform;
                _csMainView.transform.localPosition = v3_OutLocalPos;
            }
            return _csMainView;
        }
        set
        { _csMainView = value; }

    }

    /// <summary>
    /// Battle result view. ResponseCompeleteDungeons creates it and places it at the in position
    /// without a slide; DestroyFightWin removes it one second after OnBack leaves the AddAdventruer
    /// step.
    /// </summary>
    private TALVENOFightWin cs_fightWin;
    /// <summary>
    /// Reused while it exists. ResponseEnterDungeons destroys it and nulls the field as soon as
    /// entry succeeds, so every later confirmation is built fresh.
    /// </summary>
    private TALVENOFightConfirmation cs_fightConfirm; // 出击确认
    private RewardView mRewardView;                 // 奖励界面
    private PlayerController pCtrl;
    private PetDataController pdCtrl;
    /// <summary>
    /// Carries the dungeon entry, completion, friend and retry requests. Every handler in this
    /// class registered on it unregisters itself when its answer arrives.
    /// </summary>
    private TALVENONetController netCtrl;
    private DungeonsController dungeonsCtr;

    private PVPMainView pvpMainView;
    private QGPetInformation qgPetInformation;
    private TALVENOPetIllustrations petIllustrations;

    /// <summary>
    /// Set by AddDailySlot by finding the instantiated slot by name, and null until then, so each
    /// use is guarded. It is hidden while the album or ranking screen is open and shown again when
    /// the player returns to the main view.
    /// </summary>
    private GameObject dailySlot;

    private bool isTideOverlordDone = false;
    private bool isGhostdomRulerDone = false;
    private bool isHellOverlordDone = false;
    private bool isRulerOfHeavenDone = false;

    /// <summary>
    /// Fixed id sets passed to doCheckAchievementDone by updateGoogleGameAchievements. When a set
    /// is reported done, the matching achievement id is added to the string sent to the activity.
    /// </summary>
    private int[] achievementTideOverlord = new int[] { 125, 135, 143, 217 };
    private int[] achievementGhostdomRuler = new int[] { 131, 141, 338, 349 };
    private int[] achievementHellOverlord = new int[] { 270, 342, 352, 361 };
    private int[] achievementRulerOfHeaven = new int[] { 364, 369, 374, 129 };

    #endregion
    private TALVENOPrefabsManager pfbManager;

    /// <summary>
    /// List for AdventureType 0. createDungeonsUI creates it once and reloads it on every call.
    /// </summary>
    private TALVENODungeonsListView mDgListView;                    // 冒险界面 一维
    /// <summary>
    /// List for AdventureType 1. createTimeDungeonsUI also sets the static bTimeDungeons, which
    /// decides the extra sub-list items, the ranking list and the ranking title.
    /// </summary>
    private TALVENODungeonsTimeListView mTDgListView;               // 限时冒险界面 一维

    /// <summary>
    /// List for AdventureType 2. OnBtnAdventure cycles the normal, TJP and YXP lists in that order.
    /// </summary>
    private TALVENOAdventureTJPView mTJPListView;                   // 修练坪冒险界面 一维

    /// <summary>
    /// List for AdventureType 3, the last stop in the OnBtnAdventure cycle before it returns to the
    /// normal list.
    /// </summary>
    private TALVENOAdventureYXPView mYXPListView;                   // 英雄坪冒险界面 一维

    /// <summary>
    /// Ranking data for curDungeons. It is created when the last extra item of the sub list is
    /// tapped and is released with DeleteMe by uiDidHiddenPart.
    /// </summary>
    private AdventureInfo m_AdventureInfo = null;

    private ScrollList menuList;
    /// <summary>
    /// Second-level list: one cell per sub-dungeon of curDungeons, then one or two extra items.
    /// CreateNewSubDungeons rebuilds it every time a dungeon is chosen.
    /// </summary>
    private TALVENOSubDungeonsListView mSubDgListView;              // 冒险界面 二维 副本列表

    /// <summary>
    /// Scroll list inside mSubDgListView. It stays null only until the first sub list is built;
    /// CreateNewSubDungeons checks it to know whether an older sub list must be destroyed first.
    /// </summary>
    private ScrollList tempScrListSub;

    /// <summary>
    /// Helper list. Its select event opens the fight confirmation and its hold event opens pet
    /// details.
    /// </summary>
    private TALVENOHelperListView mHelperListView;                  // 助战列表界面
    private TALVENOPetInformation mPetInfoView;                     // 对方相信信息
    /// <summary>
    /// Views whose displayed pet model must survive uiDidHiddenPart. OnBtnMainView case 5 adds
    /// petInfo before jumping to the team screen, and uiDidHiddenPart clears the list at its end,
    /// so the mark lasts for one hide.
    /// </summary>
    private List<IDObject> lst_DontDelete = new List<IDObject>();
    private enum IDObject{petInfo}

    /// <summary>
    /// Mission detail list. It is reached either from the mission menu (index 0 of OnClickIndex) or
    /// directly through OnBtnMainViewWithOutEffect case 8.
    /// </summary>
    private TALVENOMissionView mMissionView;                        // 任务界面
    /// <summary>
    /// Secret mission view for the first unfinished main task of the day. It is built once and
    /// refreshed with RefreshData on later openings.
    /// </summary>
    private SecretMission m_SecretMission;                      // 秘密任务
    /// <summary>
    /// Mission menu. Its click index 0 opens mMissionView and index 1 the secret mission; its
    /// object is what OnBack slides back in from those screens.
    /// </summary>
    private Mission m_Mission;
    //CG 页面
    private TALVENOGameRaidersView mGRView;


    private SQYGRMainViewDes mGRmvDesView;
    private SQYGRHowToStrong mGRHowStrongView;
    private SQYGRStrongItemView mStrongItemView;
    private ExcessManager mExcessManager;
    private QQDailyRewardView mDailyRewardView;
    private QQDailyRewardCtr mDailyRewardCtr;
    private RecruitSystem mRecruitSystem;
    private DayMissionManager mDayMissionManager;
    private RankManager mRankManager;
    private KKAcceptPresentView mKKAcceptGiftView;

    private KKFriendListView mKKFriendListView;

    private NewLevelRewardUIManager mLRUIManager;

    private BulletinJump mBulletinJump;

    /// <summary>
    /// Static, so it keeps its value across controller instances. createTimeDungeonsUI sets it true
    /// and createDungeonsUI sets it false; it is read when building the sub list, the ranking list
    /// and the ranking title.
    /// </summary>
    private static bool bTimeDungeons = false;
    /// <summary>
    /// Pet shown in the album detail. getTitle returns its name in PetDataInfo state.
    /// </summary>
    private PetData currentPetData;

    // 小牌匾名称定制
    public string CityName;

    /// <summary>
    /// Challenge-team view, opened from the extra item right after the last sub-dungeon.
    /// </summary>
    private UserRaidersManager mUserRaiders = null;

    /// <summary>
    /// PVP screen. Unlike the other views, it survives uiDidHiddenPart while the UI move status is
    /// pvp_P2.
    /// </summary>
    private PVPSystem mPVPSystem = null;
    #region 副本状态变量
    /// <summary>
    /// Current dungeon. Its cityid keys the sub list, the ranking list and the final floor lookup
    /// in GetFinalSubDungeonsID.
    /// </summary>
    private Dungeons curDungeons;
    /// <summary>
    /// UI record for curDungeons. Its type and factor scale the power cost in
    /// OnClickSubDungeonsIndex.
    /// </summary>
    private DungeonsUI curDungeonsUI;
    /// <summary>
    /// Chosen floor. OnClickChoseHelperWithPlayer copies it into TALVENODataManager so the
    /// completion request can find it after the battle scene.
    /// </summary>
    private SubDungeons curSubDungeons;
    private int curPlayerIndex; // 好友列表中 当前player(选中)的index
    /// <summary>
    /// Helper players filled by getAssistantList through the out parameter and displayed by
    /// ResponseHelpFriendList.
    /// </summary>
    private List<Player> adventureList;
    /// <summary>
    /// Helper pet shown on a long press. getTitle returns its name in LookPetInfo state.
    /// </summary>
    private Pet curHelperPet;      // 当前助战玩家 助战精灵 
    /// <summary>
    /// Pet handed in by setShowNetPet and displayed by showGetNewPetAtFightWin.
    /// </summary>
    private Pet curShowPet;
    #endregion

    private int dungeonsType; // 任务类型

    /// <summary>
    /// When true at uiDidShowPart, the main view is not re-shown. uiDidShowPart resets it to false
    /// each time it runs outside pvp_P2.
    /// </summary>
    public bool bHelp;
    /// <summary>
    /// Set to 1 when the helper list was opened from the mission view. OnBack from the helper list
    /// or the confirmation then returns to mMissionView instead of the sub list, and
    /// ResponseHelpFriendList slides mMissionView out. It is reset to 0 by that back step, by
    /// uiDidHiddenPart and by uiResetPart.
    /// </summary>
    private int View2View = 0; // 从任务界面进入助战界面时，View2View ＝1

    /// <summary>
    /// Static handle set in Awake, so it points at the most recently awakened controller.
    /// </summary>
    public static TALVENOPart1Controller part1Instance;

    /// <summary>
    /// Last request that failed with a network exception. It is shared by the enter, complete and
    /// share retry alerts, so each new failure replaces the previous one; a successful enter or
    /// complete answer clears it.
    /// </summary>
    private Request retryRequest;
    private int helpState;
    private Raiders mRaiders;
    /// <summary>
    /// Last completion answer. The AddAdventruer step of OnBack checks it for a non-error status
    /// before showing the sale popup.
    /// </summary>
    private WinBattleReponse currentWinBR;

    /// <summary>
    /// Parking spot for hidden views; v3_InLocalPos is where the visible one sits. Every view
    /// created on demand here starts at the parking spot.
    /// </summary>
    private Vector3 v3_OutLocalPos = new Vector3(14.5f, 0f, 0f);
    private Vector3 v3_InLocalPos = new Vector3(0f, 0f, 0f);
    /// <summary>
    /// Records which screen is visible. OnBack, getTitle, getRankTitle, OnBtnRank and uiResetPart
    /// all branch on it, so a new screen needs its own state and a branch in each.
    /// </summary>
    private VIEWState mViewState = VIEWState.Dungeons_State;
    /// <summary>
    /// True until uiDidShowPart first runs outside pvp_P2. While it is true, uiWillShowPart runs
    /// its first-entry logic: battle return, guide start or login popups.
    /// </summary>
    private bool isFirstIn = true;

    /// <summary>
    /// Work posted by NewRewardIsComing and run by Update. _queueLock guards the queue on both the
    /// posting and the running side.
    /// </summary>
    private Queue<Task> TaskQueue = new Queue<Task>();
    private object _queueLock = new object();
    /// <summary>
    /// When true, a monthly reward already marked as rewarded is not shown again by
    /// ResponseMonthlyReward.
    /// </summary>
    public bool ShowOnceADay = true;

    /// <summary>
    /// Runs at most one queued task per frame, so three pending tasks take three frames. The task
    /// itself runs while the lock is held.
    /// </summary>
    void Update()
    {
        lock (_queueLock)
        {
            if (TaskQueue.Count > 0)
            {
                TaskQueue.Dequeue().Invoke();
            }
        }
    }

    /// <summary>
    /// Adds a task under the same lock that Update uses.
    /// </summary>
    private void SheduleTask(Task newTask)
    {
        lock (_queueLock)
        {
            TaskQueue.Enqueue(newTask);
        }
    }

    /// <summary>
    /// Detaches the level-reward listener attached in Awake. ResponseEnterDungeons does the same
    /// before loading the battle scene.
    /// </summary>
    public void unRegisterNewLevelRewardCallBack()
    {
        NewLevelRewardManager.getInstance().isComing -= this.NewRewardIsComing;
    }

    /// <summary>
    /// Listener for the level-reward count: count &gt; 0 shows the new-level button, and zero or a
    /// negative count hides it. The view change is not made here; it is posted to the task queue
    /// and done by Update.
    /// </summary>
    private void NewRewardIsComing(int count)
    {
        Task task = new Task(() =>
        {
            if (count > 0)
            {
                this.csMainView.showNewLevelBtn(true);
            }
            else
            {
                this.csMainView.showNewLevelBtn(false);
            }
        });

        this.SheduleTask(task);
    }

    /// <summary>
    /// Caches the shared controllers used by every screen and registers the level-reward listener;
    /// part1Instance is overwritten by each new instance.
    /// </summary>
    void Awake()
    {
        part1Instance = this;
        uiCtrl = SQYUIController.uiCtrlInstance;
        dungeonsCtr = onApplicationLaunched.dungeonsController;
        netCtrl = TALVENONetController.netCtrlInstance;
        pCtrl = onApplicationLaunched.playerController;
        pdCtrl = onApplicationLaunched.petController;
        NewLevelRewardManager.getInstance().isComing += this.NewRewardIsComing;
    }

    /// <summary>
    /// 帮助wiki
    /// </summary>
    private void helpDidHidden()
    {
        // Unsubscribes itself first, so each showing of the helper text triggers this handler
        // once; branches that show more text subscribe it again. The guide state picks the next
        // step. For example, HS_FightWin1 shows message 10006 and moves to HS_FightWin2, and the
        // next hide then points at the fight-win target.
        TALVENOHelpWoman.self.myHelpDidHidden -= helpDidHidden;

        if (TALVENOHelpManager.self.helpIndex == TALVENO_HELP_STATE.HS_RegistorEnd)
        {
            TALVENOHelpManager.self.helpIndex = TALVENO_HELP_STATE.HS_DungonsUINew1;
            TALVENOHelpManager.self.showTargetWithKey(GUIDE_TARGET.GT_CommonDungeon, false, 1.0f);
        }
        else if (TALVENOHelpManager.self.helpIndex == TALVENO_HELP_STATE.HS_FightWin1)
        {
            TALVENOHelpManager.self.helpIndex = TALVENO_HELP_STATE.HS_FightWin2;
            TALVENOHelpWoman.self.message = StringsController.GetString(10006);
            TALVENOHelpWoman.self.myHelpDidHidden += helpDidHidden;
            TALVENOHelpWoman.self.showTextWithAnimation(true, 1.0f);
        }
        else if (TALVENOHelpManager.self.helpIndex == TALVENO_HELP_STATE.HS_FightWin2)
        {
            TALVENOHelpManager.self.showTargetWithKey(GUIDE_TARGET.GT_FightWin, true, 1.0f);
        }
        else if (TALVENOHelpManager.self.helpIndex == TALVENO_HELP_STATE.HS_WillMerge)
        {
            TALVENOHelpManager.self.showTargetWithKey(GUIDE_TARGET.GT_FightWin, true, 1.0f);
        }
        else if (TALVENOHelpManager.self.helpIndex == TALVENO_HELP_STATE.HS_Talent_Start)
        {
            TALVENOHelpManager.self.showTargetWithKey(GUIDE_TARGET.GT_FightWin, true, 1.0f);

        }
        else if (TALVENOHelpManager.self.helpIndex == TALVENO_HELP_STATE.HS_Talent_End)
        {
            // Talent-end step continues with startXQHelp(3), which moves the guide to
            // HS_GetEgg_Start and shows the next message.
            startXQHelp(3);
        }
        else if (TALVENOHelpManager.self.helpIndex == TALVENO_HELP_STATE.HS_GetEgg_Start)
        {
            uiCtrl.showButtonHelp(3);
        }
        else if (TALVENOHelpManager.self.helpIndex == TALVENO_HELP_STATE.HS_WillTalent)
        {
            startXQHelp(0);
        }
        else if (TALVENOHelpManager.self.helpIndex == TALVENO_HELP_STATE.H2S_WorldOpen)
        {
            // The next state is set before the CG starts, so finishPlayCG sees
            // HS_CommonDungeons2End when the movie ends and closes the second guide.
            TALVENOHelpManager.self.helpIndex = TALVENO_HELP_STATE.HS_CommonDungeons2End;
            TALVENOPlayCG playCG = TALVENOPlayCG.CreatePlayCG("FaZhen.ogg");
            playCG.myMovieFinish += finishPlayCG;
        }
        else if (TALVENOHelpManager.self.helpIndex == TALVENO_HELP_STATE.H2S_PlayCG)
        {
            if (BanHelpTool.HasInstance)
            {
                // The guide overlay, if present, is removed before the CG plays.
                BanHelpTool.Instance.Destroy();
            }

            TALVENOPlayCG playCG = TALVENOPlayCG.CreatePlayCG("Kan.ogg");
            // HS_CommonDungeons1 is set here so that finishPlayCG slides the main view back in
            // when this CG ends.
            TALVENOHelpManager.self.helpIndex = TALVENO_HELP_STATE.HS_CommonDungeons1;
            playCG.myMovieFinish += finishPlayCG;
        }
    }

    /// <summary>
    /// Duration in seconds of every slide started by ObjectEase and ObjectEaseDelay.
    /// </summary>
    private float fDeltaTime = 0.4f;

    /// <summary>
    /// Swaps two screens. outObj slides to the parking spot at once, and inObj slides to the in
    /// position after 0.1 s; either may be null. Touch is locked only when there is an incoming
    /// view, from the start of its delay until its tween ends, about 0.5 s in total.
    /// </summary>
    private void EaseEffect(GameObject inObj, GameObject outObj)
    {
        if (outObj != null)
        {
            this.ObjectEase(outObj, v3_OutLocalPos);
        }

        if (inObj != null)
        {
            this.ObjectEaseDelay(inObj, v3_InLocalPos, 0.1f);
        }
    }

    /// <summary>
    /// Tween with EaseOutQuart over fDeltaTime. Its end callback does nothing, so outgoing slides
    /// take no part in the touch lock.
    /// </summary>
    private void ObjectEase(GameObject go, Vector3 v3)
    {
        MiniItween it = MiniItween.MoveTo(go, v3, fDeltaTime, MiniItween.EasingType.EaseOutQuart);
        it.myDelegateFuncWithObject += ObjectEaseEnd;
    }

    private void ObjectEaseEnd(GameObject go)
    {
    }
    /// <summary>
    /// Touch is disabled before the delay so a tap cannot start a second switch mid-animation.
    /// ObjectEaseDelayEnd turns it back on only when the tween finishes.
    /// </summary>
    private void ObjectEaseDelay(GameObject go, Vector3 v3, float delta)
    {
        SQYUIController.CanTouch = false;
        StartCoroutine(ObjectEaseDelayIE(go, v3, delta));
    }

    /// <summary>
    /// Waits delta seconds, then starts the tween; touch stays off until the tween's end callback.
    /// </summary>
    private IEnumerator ObjectEaseDelayIE(GameObject go, Vector3 v3, float delta)
    {
        yield return new WaitForSeconds(delta);
        MiniItween it = MiniItween.MoveTo(go, v3, fDeltaTime, MiniItween.EasingType.EaseOutQuart);
        it.myDelegateFuncWithObject += ObjectEaseDelayEnd;
    }
    private void ObjectEaseDelayEnd(GameObject go)
    {
        SQYUIController.CanTouch = true;
    }

    #region 冒险界面
    /// <summary>
    /// 任务界面直接跳转后选择助战界面
    /// </summary>
    /// <param name="dui"></param>
    /// <param name="dug"></param>
    /// <param name="sub"></param>
    public void MissonViewToSelectHelperView(DungeonsUI dui, Dungeons dug, SubDungeons sub)
    {

        // Marks the mission-view origin, so OnBack from the helper list or the confirmation
        // returns to mMissionView. The dungeon context is stored here because this path skips
        // OnClickDungeons1Index. Adventure type 0 is saved to prefs, and the helper list opens
        // only when getAssistantList returns true.
        View2View = 1;
        this.curSubDungeons = sub;
        this.curDungeons = dug;
        this.curDungeonsUI = dui;

        TALVENODataManager.getInstance().mDungones = dug;
        onApplicationLaunched.playerController.prefs.adventureType = 0;
        if (onApplicationLaunched.playerController.assistantCtrl.getAssistantList(out adventureList))
        {
            ResponseHelpFriendList(true);

        }
    }

    /**
     * 获取当前可用助战角色
     **/
    private void OnClickDungeons1Index(DungeonsUI aDgUI)
    {
        // Opens the sub list for the chosen dungeon. It stores the dungeon as current, rebuilds
        // the sub list and slides out the first-level list that matches uiCtrl.AdventureType (1
        // timed, 0 normal, 2 TJP, 3 YXP). For any other type the sub list is built but nothing
        // slides in.
        curDungeonsUI = aDgUI;
        curDungeons = aDgUI.dungeons;
        TALVENODataManager.getInstance().mDungones = curDungeons;
        mViewState = VIEWState.SubDungeons_State;
        CreateNewSubDungeons();
        if (uiCtrl.AdventureType == 1)
        {
            EaseEffect(this.mSubDgListView.gameObject, mTDgListView == null ? null : mTDgListView.gameObject);
        }
        else if (uiCtrl.AdventureType == 0)
        {
            EaseEffect(this.mSubDgListView.gameObject, mDgListView == null ? null : mDgListView.gameObject);
        }
        else if (uiCtrl.AdventureType == 2)
        {
            EaseEffect(this.mSubDgListView.gameObject, mTJPListView == null ? null : mTJPListView.gameObject);
        }
        else if (uiCtrl.AdventureType == 3)
        {
            EaseEffect(this.mSubDgListView.gameObject, mYXPListView == null ? null : mYXPListView.gameObject);
        }
        // The adventure type is saved to player prefs because willCompleteDungeons reads it from
        // there after the battle.
        onApplicationLaunched.playerController.prefs.adventureType = uiCtrl.AdventureType;
        uiCtrl.showAdventure(false);

        uiCtrl.freshCurrentTitleWithHidde();
        uiCtrl.Title_Cur2Sub();
    }

    private void CreateNewSubDungeons()
    {
        // tempScrListSub is null only before the first build. From the second build on, the
        // previous sub list object is destroyed before mSubDgListView is replaced.
        if (tempScrListSub != null)
        {
            Destroy(this.mSubDgListView.gameObject);
        }
        mSubDgListView = TALVENOSubDungeonsListView.CreatSubDungeonsList();
        mSubDgListView.transform.parent = transform;
        mSubDgListView.transform.localPosition = v3_OutLocalPos;

        tempScrListSub = mSubDgListView.mSubDungeonsList;
        tempScrListSub.AllReset();

        // One cell per sub-dungeon of the current city, in list order. A cell's position in this
        // list is the index OnClickSubDungeonsIndex later receives.
        List<SubDungeons> subDunList = dungeonsCtr.getCommSubDungoneList(curDungeons.cityid);
        for (int i = 0; i < subDunList.Count; i++)
        {
            SubDungeons sub = subDunList[i];
            SQYUIAdventure cell = SQYUIAdventure.CreateAdventure();

            cell.Title = sub.floorname;
            cell.transform.position = tempScrListSub.GetPos(i);
            cell.showActivity = true;
            cell.showOverTime = true;

            // The cost and the wave count are passed to localized strings 1078 and 1079 as their
            // replacement text.
            cell.Activity = TALVENO.YEString(1078, string.Empty + sub.costPower);
            cell.OverTime = TALVENO.YEString(1079, string.Empty + sub.waves);

            // Frame art index is the city type minus one; for example, cityType 3 uses frame 2.
            cell.curFrame = curDungeons.cityType - 1;

            // Status 2 marks the floor cleared and 0 marks it new; 1 or any other value shows no
            // badge. ResponseEnterDungeons sets status 1 and ResponseCompeleteDungeons sets status
            // 2.
            switch (sub.status)
            {
                case 2:
                    {
                        cell.showClear = true;
                    }
                    break;
                case 0:
                    {
                        cell.showNew = true;
                    }
                    break;
                case 1:
                default:
                    {
                    }
                    break;
            }

            // Defaults before the out call: count 0, high-level cost -1, stones 0.
            // challengeIfSpendStone fills all three for this floor and the cell displays them.
            int currentcount = 0;
            int hightlevelpowercost = -1;
            int surestone = 0;

            dungeonsCtr.challengeIfSpendStone(sub.floorid, out currentcount, out hightlevelpowercost, out surestone);
            cell.freshState(currentcount, hightlevelpowercost, surestone);
            tempScrListSub.AddScrollItem(cell.gameObject);

            // In these guide steps a hint is shown on every cell of the matching city (1, 2 or 5).
            // Tapping the hint goes through AdventureOnHelp with the cell's index.
            if (TALVENOHelpManager.self.helpIndex == TALVENO_HELP_STATE.HS_DungonsUINew11 && sub.cityid == 1)
            {
                cell.showHelpWithIndex(i);
                cell.myHelpWithIndex += this.AdventureOnHelp;
            }
            else if (TALVENOHelpManager.self.helpIndex == TALVENO_HELP_STATE.HS_Part1Main2 && sub.cityid == 2)
            {
                cell.showHelpWithIndex(i);
                cell.myHelpWithIndex += this.AdventureOnHelp;
            }
            else if (TALVENOHelpManager.self.helpIndex == TALVENO_HELP_STATE.HS_TryDungeons && sub.cityid == 5)
            {
                cell.showHelpWithIndex(i);
                cell.myHelpWithIndex += this.AdventureOnHelp;
            }
        }

        // Extra item at index Count, labelled with string 16506. OnClickSubDungeonsIndex maps that
        // index to the challenge-team view.
        AdventureItem item = AdventureItem.Create();
        item.SetText(StringsController.GetString(16506));
        item.transform.position = tempScrListSub.GetPos(subDunList.Count);
        tempScrListSub.AddScrollItem(item.gameObject);

        // A second extra item at index Count + 1 opens the ranking list; timed dungeons with the
        // listed city ids get no such item. Example: 4 sub-dungeons give cells 0–3, the challenge
        // item at 4 and the ranking item at 5, unless the city is excluded.
        if (bTimeDungeons)
        {
            if (curDungeons.cityid != 121 && curDungeons.cityid != 122 && curDungeons.cityid != 123 &&
                curDungeons.cityid != 124 && curDungeons.cityid != 125 && curDungeons.cityid != 126 && curDungeons.cityid != 104 &&
                curDungeons.cityid != 105 && curDungeons.cityid != 106 && curDungeons.cityid != 107 && curDungeons.cityid != 108 &&
                curDungeons.cityid != 109
                && curDungeons.cityid != 139
                )
            {
                item = AdventureItem.Create();
                item.transform.position = tempScrListSub.GetPos(subDunList.Count + 1);
                tempScrListSub.AddScrollItem(item.gameObject);
            }

        }
        else
        {
            item = AdventureItem.Create();
            item.transform.position = tempScrListSub.GetPos(subDunList.Count + 1);
            tempScrListSub.AddScrollItem(item.gameObject);
        }
        // Height is recalculated once all items are in. The tap handler is attached to this new
        // list, so every index it reports arrives at OnClickSubDungeonsIndex.
        tempScrListSub.UpdateHeight(true);
        tempScrListSub.myOnTapDeletate += this.OnClickSubDungeonsIndex;
    }

    /// <summary>
    /// Finds the DungeonsUI whose dungeon has the same cityid as d, searching the list for the
    /// current AdventureType. It returns null for a null d, an unknown type, an empty list or no
    /// match; callers fall back to OnBack in that case.
    /// </summary>
    private DungeonsUI getDungoneUI(Dungeons d)
    {
        if (d != null)
        {
            List<DungeonsUI> dungionUIList = null;
            if (uiCtrl.AdventureType == 1)
            {
                // TimeDungeons
                dungionUIList = onApplicationLaunched.dungeonsController.getSpecDungoneList();
            }
            else if (uiCtrl.AdventureType == 0)
            {
                // Dungeons
                dungionUIList = onApplicationLaunched.dungeonsController.getCommDungoneList();
            }
            else if (uiCtrl.AdventureType == 2)
            {
                dungionUIList = onApplicationLaunched.dungeonsController.getCommHeavensDungoneList();
            }
            else if (uiCtrl.AdventureType == 3)
            {
                dungionUIList = onApplicationLaunched.dungeonsController.getCommHeroDungoneList();
            }

            if (dungionUIList != null && dungionUIList.Count > 0)
            {
                foreach (DungeonsUI dui in dungionUIList) // 检索
                {
                    if (dui != null && dui.dungeons != null && dui.dungeons.cityid == d.cityid)
                    {
                        return dui;
                    }
                }
            }
        }
        return null;
    }

    private void AdventureOnHelp(SQYUIAdventure cell, int index)
    {
        // Tapping the guide hint in step HS_DungonsUINew11 advances to HS_Helper1, then the tap is
        // handled like a normal tap on that index.
        if (TALVENOHelpManager.self.helpIndex == TALVENO_HELP_STATE.HS_DungonsUINew11)
        {
            TALVENOHelpManager.self.helpIndex = TALVENO_HELP_STATE.HS_Helper1;
        }
        OnClickSubDungeonsIndex(index);
    }

    public bool ShowNotEnoughBoxView()
    {
        // Compares pets plus skill books with the box capacity; only a strict overflow shows the
        // alert. Example: 150 pets + 60 books = 210 against 200 shows tag 14 with an excess of 10,
        // while exactly 200 returns false. Tag 14 buttons lead to selling (OK), merging (cancel)
        // or extending the box (other).
        if (pdCtrl.ownedPetsArray.Count + pdCtrl.ownedSkillBookArray.Count > pCtrl.ur_petBox)
        {
            TALVENOBoxNotEnoughView boxalert = TALVENOBoxNotEnoughView.CreateBoxNotView();
            boxalert.myAlertViewBehaviour += AlertViewWithBehaviour;
            boxalert.alertTag = 14;

            boxalert.FreshUI(pdCtrl.ownedPetsArray.Count + pdCtrl.ownedSkillBookArray.Count - pCtrl.ur_petBox);
            boxalert.showView();

            return true;
        }
        return false;
    }


    /**
     * 选择副本
     **/
    private void OnClickSubDungeonsIndex(int index)
    {
        // The guide overlay is removed first whenever needShowHelp2 reports the second guide is
        // active.
        if (TALVENOHelpManager.self.needShowHelp2())
        {
            BanHelpTool.Instance.Destroy();
        }

        // Index meaning follows CreateNewSubDungeons: below the count is a floor, equal to the
        // count is the challenge-team item, and count + 1 is the ranking item.
        int dungionCount = dungeonsCtr.getCommSubDungoneList(curDungeons.cityid).Count;

        if (index < dungionCount) // 选择普通副本
        {
            // A full pet box blocks entering any floor; the box alert is shown instead and nothing
            // else is stored.
            if (this.ShowNotEnoughBoxView())
            {
                return;
            }
            else
            {
                curSubDungeons = dungeonsCtr.getCommSubDungoneList(curDungeons.cityid)[index];

                int dungeonsUsePower = curSubDungeons.costPower;
                // For dungeons of UI type 1 the power cost is multiplied by their factor and
                // rounded by MathHelper.MidpointRounding; for example, cost 10 with factor 1.5
                // gives 15. Other types use the floor cost as it is.
                if (curDungeonsUI.type == 1)
                {
                    dungeonsUsePower = MathHelper.MidpointRounding(curSubDungeons.costPower * curDungeonsUI.factor);
                }

                int currentcount = 0;
                int hightlevelpowercost = -1;
                int needSure = 0;
                dungeonsCtr.challengeIfSpendStone(curSubDungeons.floorid, out currentcount, out hightlevelpowercost, out needSure);

                // Stones are checked before power. With too few stones, alert 25 is shown and its
                // OK only closes it.
                if (needSure > pCtrl.ur_stone)
                {
                    // 石头不足
                    TALVENOAlertView av = TALVENOAlertView.CreateAlertView(25, TALVENO.YEStrings(4008, 1050));
                    av.myAlertViewBehaviour += AlertViewWithBehaviour;
                    av.showView();

                    return;
                }
                else
                {
                    // With enough power, guide steps take a scripted helper list from UserGuide
                    // and normal play takes the assistant controller's list. Either way, the
                    // helper list opens only when the getter returns true.
                    if (pCtrl.ur_power >= dungeonsUsePower)
                    {
                        if (TALVENOHelpManager.self.needShowHelp())
                        {
                            if (UserGuide.getInstance().getAssistantList(out adventureList))
                            {
                                ResponseHelpFriendList(true);
                            }
                        }
                        else
                        {
                            if (onApplicationLaunched.playerController.assistantCtrl.getAssistantList(out adventureList))
                            {
                                ResponseHelpFriendList(true);
                            }
                        }
                    }
                    else
                    {
                        // Without enough power: if the level's value from getCurrentPower is
                        // itself below the cost, alert 24 is shown. Otherwise alert 7 is shown,
                        // whose OK routes to the add-power button. Example: cost 20, current power
                        // 12, level value 30 gives alert 7.
                        int currpower = pCtrl.levelController.getCurrentPower(pCtrl.ur_level);
                        if (currpower < dungeonsUsePower) // 体力不支持
                        {
                            TALVENOAlertView talvenoAlertView = TALVENOAlertView.CreateAlertView(24, TALVENO.YEStrings(1254, 1050));
                            talvenoAlertView.myAlertViewBehaviour += AlertViewWithBehaviour;
                            talvenoAlertView.showView();
                            return;
                        }
                        else
                        {
                            TALVENOAlertView talvenoAlertView = TALVENOAlertView.CreateAlertView(7, TALVENO.YEStrings(1057, 1058, 1059));
                            talvenoAlertView.myAlertViewBehaviour += AlertViewWithBehaviour;
                            talvenoAlertView.showView();
                            return;
                        }
                    }
                }
            }
        }
        else if (index == dungionCount)  // 选择村民让助战，
        {
            // Uses the last id in curDungeons.lastfloorid. A result of -1 (no dungeon, or an empty
            // array) does nothing.
            int levelessid = GetFinalSubDungeonsID();
            if (levelessid > 0)
            {
                if (mUserRaiders == null)
                {
                    mUserRaiders = UserRaidersManager.CreateUserRaiders();
                    mUserRaiders.transform.parent = transform;
                    mUserRaiders.transform.localPosition = v3_OutLocalPos;
                }

                ChallengeTeam teamtime = null;
                // The response handler is registered before asking for the team. If
                // getChallengeTeam returns true, the view opens now and the handler is removed. If
                // it returns false, only the connecting view is shown, and a later response is
                // left to ShowUserRaidersView.
                TALVENONetController.netCtrlInstance.RegisterRespondMethod(ShowUserRaidersView);
                if (ChallengeTeamController.getInstance().getChallengeTeam(levelessid, out teamtime))
                {
                    mViewState = VIEWState.UserRaiders;
                    if (mUserRaiders.SetVisible(true, levelessid, teamtime))
                    {
                        uiCtrl.Title_Cur2Sub();
                        uiCtrl.showRankButton(false);
                        uiCtrl.freshCurrentTitleWithHidde();
                        // The slide waits 0.1 s in DelayShowUserRaiders after the title and rank
                        // button are updated.
                        StartCoroutine(DelayShowUserRaiders());
                    }

                    TALVENONetController.netCtrlInstance.DeleteRespondEventMethod(ShowUserRaidersView);
                }
                else
                {
                    Conntecting.ShowView(2036);
                }
            }
        }
        else if (index == dungionCount + 1) // 显示冒险排行单
        {
            // Ranking list for the city. The rank button appears only when the list holds more
            // than one entry, letting OnBtnRank switch between them.
            mViewState = VIEWState.Adventure;
            if (m_AdventureInfo == null)
            {
                m_AdventureInfo = new AdventureInfo();
            }
            m_AdventureInfo.CreateAdventrue(curDungeons.cityid, this.gameObject, bTimeDungeons, false);
            uiCtrl.Title_Cur2Sub();
            if (m_AdventureInfo.GetList().Count > 1)
            {
                uiCtrl.showRankButton(true);
            }
            else
            {
                uiCtrl.showRankButton(false);
            }
            uiCtrl.freshCurrentTitleWithHidde();
            uiCtrl.freshCurrentSubTitleRank();
            EaseEffect(m_AdventureInfo.GetScrollList().transform.parent.gameObject, mSubDgListView.gameObject);
        }
    }

    #endregion
    // 添加别的功能体力
    public void AddPower(string str)
    {
        // Same power alert as the sub-dungeon path (tag 7, OK goes to add power), but with the
        // caller's string as the message.
        TALVENOAlertView talvenoAlertView = TALVENOAlertView.CreateAlertView(7, TALVENO.YEStrings(str, 1058, 1059));
        talvenoAlertView.myAlertViewBehaviour += AlertViewWithBehaviour;
        talvenoAlertView.showView();
    }

    public void GotoShop(string content)
    {
        // Alert tag 26: OK opens the stone shop, and the caller's text is the message.
        string[] tips = { content, StringsController.GetString(22), StringsController.GetString(1059) };

        TALVENOAlertView talvenoAlertView = TALVENOAlertView.CreateAlertView(26, tips);
        talvenoAlertView.myAlertViewBehaviour += AlertViewWithBehaviour;
        talvenoAlertView.showView();
    }

    #region 创建助战角色 不同冒险切换后重新创建助战角色

    private void ShowUserRaidersView(object obj)
    {
        // Answer to the challenge-team fetch. It removes itself and the connecting view, then
        // opens the view only if the player is still on the sub list, so a late answer after
        // leaving it changes nothing. An error answer is shown as a prompt.
        TALVENONetController.netCtrlInstance.DeleteRespondEventMethod(ShowUserRaidersView);
        Conntecting.HiddenView();
        GetFinishedSubDunTeamResponse finished = obj as GetFinishedSubDunTeamResponse;
        if (finished != null)
        {
            if (finished.status == Response.ERROR)
            {
                UIPrompt.ShowErrorPrompt(finished.errorCode, null);
            }
            else
            {
                int levelessid = GetFinalSubDungeonsID();
                if (mUserRaiders != null && levelessid > 0 && mViewState == VIEWState.SubDungeons_State)
                {
                    ChallengeTeam teamtime = null;
                    if (ChallengeTeamController.getInstance().getChallengeTeam(levelessid, out teamtime))
                    {
                        mViewState = VIEWState.UserRaiders;
                        if (mUserRaiders.SetVisible(true, levelessid, teamtime))
                        {
                            uiCtrl.Title_Cur2Sub();
                            uiCtrl.showRankButton(false);
                            uiCtrl.freshCurrentTitleWithHidde();
                            StartCoroutine(DelayShowUserRaiders());
                        }
                    }
                }
            }
        }
    }

    private IEnumerator DelayShowUserRaiders()
    {
        // Waits 0.1 s before sliding, then swaps in the challenge-team view for the sub list, or
        // slides it in alone if the sub list is gone.
        yield return new WaitForSeconds(0.1f);
        EaseEffect(mUserRaiders.gameObject, mSubDgListView == null ? null : mSubDgListView.gameObject);
    }

    private int GetFinalSubDungeonsID()
    {
        // Returns the last entry of lastfloorid; for example, {101, 102, 108} gives 108. Without a
        // dungeon, or with a null or empty array, it returns -1.
        if (curDungeons != null)
        {
            int[] lastids = curDungeons.lastfloorid;
            if (lastids != null && lastids.Length > 0)
            {
                return lastids[lastids.Length - 1];
            }
        }
        return -1;
    }
    #endregion

    #region 切换到出击确认界面

    //选择助战精灵
    private void OnClickChoseHelperWithPlayer(Player aPlayer)
    {
        // Guide step HS_Helper1 moves on to HS_HelperConfirm, which FightConfirmOK,
        // willCompleteDungeons and ResponseCompeleteDungeons use to feed and handle scripted
        // responses.
        if (TALVENOHelpManager.self.helpIndex == TALVENO_HELP_STATE.HS_Helper1)
        {
            TALVENOHelpManager.self.helpIndex = TALVENO_HELP_STATE.HS_HelperConfirm;
        }

        AssisPet assisPet = aPlayer.assisPet;
        // A player without an assist pet cannot be used. Alert 100 is shown and nothing else
        // changes.
        if (assisPet == null)
        {
            // 该好友可能刚进入游戏 没有助战宠物列表
            TALVENOAlertView av = TALVENOAlertView.CreateAlertView(100, TALVENO.YEStrings(1106, 1050));
            av.myAlertViewBehaviour += AlertViewWithBehaviour;
            av.showView();
            return;
        }
        // The helper's pet object is stored for the fight before the confirmation view is built.
        TALVENODataManager.getInstance().mHelperPet = pdCtrl.getPetObject(assisPet);

        // 确定后跳转出击界面
        if (cs_fightConfirm == null)
        {
            // Created once and parked. ResponseEnterDungeons destroys it after a successful entry.
            cs_fightConfirm = TALVENOFightConfirmation.CreateFightConfirmation();
            cs_fightConfirm.transform.parent = gameObject.transform;
            cs_fightConfirm.transform.localPosition = v3_OutLocalPos;
        }

        // The confirmation is refreshed for every choice. The bottom bar is hidden until OnBack
        // leaves FightConfirm_State.
        cs_fightConfirm.freshView(curSubDungeons, aPlayer, assisPet, curDungeonsUI);
        EaseEffect(cs_fightConfirm.gameObject, mHelperListView.gameObject);
        mViewState = VIEWState.FightConfirm_State;

        uiCtrl.freshCurrentTitleWithHidde();
        uiCtrl.Title_Cur2Sub();
        uiCtrl.SetBottomActive(false);

        // Helper, floor id and floor go into TALVENODataManager. After the battle scene,
        // willCompleteDungeons and ResponseEnterDungeons read them from there rather than from
        // this object's fields.
        TALVENODataManager.getInstance().curFriendHelper = aPlayer;
        TALVENODataManager.getInstance().mSubDungonesID = curSubDungeons.floorid;
        TALVENODataManager.getInstance().mSubDungones = curSubDungeons;
    }

    private void OnHoldChoseHelperWihtPlayer(Player aPlayer)
    {
        // A long press does nothing while the guide is active.
        if (TALVENOHelpManager.self.needShowHelp())
        {
            return;
        }

        AssisPet assisPet = aPlayer.assisPet;
        curHelperPet = onApplicationLaunched.petController.getPetObject(assisPet);
        // Generates the helper pet's model for display; OnBack from LookPetInfo deletes it with
        // DeleteShowOne.
        ShowOne.soInstance.GenerateEnemy(assisPet.petNum);
        mViewState = VIEWState.LookPetInfo;

        if (mPetInfoView == null)
        {
            mPetInfoView = TALVENOPetInformation.CreatePetInfo();
            mPetInfoView.transform.parent = this.transform;
            mPetInfoView.transform.localPosition = v3_OutLocalPos;
        }
        mPetInfoView.updateInfoWithPet(curHelperPet);
        mPetInfoView.ShowPetInfo(curHelperPet.getGs());
        EaseEffect(mPetInfoView.gameObject, mHelperListView.gameObject);
        // Pet details take the whole screen: top info, background and bottom bar are hidden and
        // the title cleared. OnBack from LookPetInfo restores them.
        uiCtrl.SetTopInfoActive(false);
        uiCtrl.SetBackgroundActive(false, 0.3f);
        uiCtrl.SetBottomActive(false);
        uiCtrl.showRankButton(false);
        uiCtrl.bCanClickButtons = true;
        uiCtrl.Title_Cur2None();
        uiCtrl.freshCurrentTitleWithHidde();
    }

    /// <summary>
    /// 存储从好友界面或者竞技场传过来的宠物
    /// 虽为冒险主题设置，亦可作传参功能
    /// </summary>
    /// <param name="apet">Pet.</param>
    public void setShowNetPet(Pet apet)
    {
        // Only stores the pet. showGetNewPetAtFightWin reads it, so this must be called first.
        curShowPet = apet;
    }
    /// <summary>
    /// 专门处理战斗结束点击团员查看
    /// </summary>
    public void showGetNewPetAtFightWin()
    {
        // Shown at once at the in position without a slide, over the fight result. OnBack from
        // PetInformation returns to the fight result and parks this view again.
        if (mPetInfoView == null)
        {
            mPetInfoView = TALVENOPetInformation.CreatePetInfo();
            mPetInfoView.transform.parent = this.transform;
        }
        mViewState = VIEWState.PetInformation;
        mPetInfoView.transform.localPosition = v3_InLocalPos;
        mPetInfoView.updateInfoWithPet(curShowPet);
        mPetInfoView.ShowPetInfo(curShowPet.getGs());
    }

    #endregion


    #region 出击确认界面
    public void FightConfirmOK()
    {
        // The handler is registered first. In the three guide steps the scripted HeroTrial
        // response is passed straight to it, so no network request or connecting view is used, and
        // each step also sends tutorial progress events.
        TALVENONetController.netCtrlInstance.RegisterRespondMethod(ResponseEnterDungeons);
        if (TALVENOHelpManager.self.helpIndex == TALVENO_HELP_STATE.HS_HelperConfirm)
        {
            GooglePlusAccountManager.doSendZenrerixEvent(GooglePlusAccountManager.ZENRERIX_EVENTS.DT_TUTORIAL_PART1_START, null, null);
            BanHelpTool.Instance.Destroy();
            ResponseEnterDungeons(UserGuide.getInstance().HeroTrial(1));
            GooglePlusAccountManager.doSendZenrerixEvent(GooglePlusAccountManager.ZENRERIX_EVENTS.DT_TUTORIAL_PART1_END, null, null);

            Adjust.trackEvent("idid1y");
        }
        else if (TALVENOHelpManager.self.helpIndex == TALVENO_HELP_STATE.HS_Part1Main2)
        {
            GooglePlusAccountManager.doSendZenrerixEvent(GooglePlusAccountManager.ZENRERIX_EVENTS.DT_TUTORIAL_PART2_START, null, null);
            BanHelpTool.Instance.Destroy();

            ResponseEnterDungeons(UserGuide.getInstance().HeroTrial(2));
            GooglePlusAccountManager.doSendZenrerixEvent(GooglePlusAccountManager.ZENRERIX_EVENTS.DT_TUTORIAL_PART2_END, null, null);
        }
        else if (TALVENOHelpManager.self.helpIndex == TALVENO_HELP_STATE.HS_TryDungeons)
        {
            GooglePlusAccountManager.doSendZenrerixEvent(GooglePlusAccountManager.ZENRERIX_EVENTS.DT_TUTORIAL_PART3_START, null, null);
            BanHelpTool.Instance.Destroy();
            ZenrerixMATLoader.completeTutorialMAT();
            ResponseEnterDungeons(UserGuide.getInstance().HeroTrial(3));
            GooglePlusAccountManager.doSendZenrerixEvent(GooglePlusAccountManager.ZENRERIX_EVENTS.DT_TUTORIAL_PART3_END, null, null);
            GooglePlusAccountManager.doSendZenrerixEvent(GooglePlusAccountManager.ZENRERIX_EVENTS.DT_TUTORIAL_DONE, null, null);

            Adjust.trackEvent("x23itr");
        }
        else
        {

            // In normal play, entry type 1 is sent only for timed dungeons; normal, TJP and YXP
            // all send 0. The connecting view stays up until ResponseEnterDungeons hides it.
            if (uiCtrl.AdventureType == 1)
            {
                netCtrl.RequestEnterDungones(curSubDungeons, 1); // 时限副本
            }
            else if (uiCtrl.AdventureType == 0)
            {

                netCtrl.RequestEnterDungones(curSubDungeons, 0);
            }
            else if (uiCtrl.AdventureType == 2)
            {
                netCtrl.RequestEnterDungones(curSubDungeons, 0);
            }
            else if (uiCtrl.AdventureType == 3)
            {
                netCtrl.RequestEnterDungones(curSubDungeons, 0);
            }
            Conntecting.ShowView(2036);
        }

    }
    #endregion

    #region 主界面点击事件

    public bool OnBtnMainViewWithOutEffect(int index)
    {
        // Variant of OnBtnMainView for indices 6, 4 and 8. Case 6 does not call didHiddenView, and
        // case 8 opens the mission detail list directly (state MissionView) instead of the mission
        // menu. Other indices do nothing, and the result is true for every index.
        switch (index)
        {
            #region 跳转到限时活动副本

            case 6:
                {
                    createTimeDungeonsUI();
                    mTDgListView.transform.localPosition = v3_OutLocalPos;
                    EaseEffect(mTDgListView.gameObject, csMainView.gameObject); // 主界面消失

                    mViewState = VIEWState.TimeDungeons_State;
                    uiCtrl.AdventureType = 1;
                    uiCtrl.Title_Cur2Sub();
                    uiCtrl.freshCurrentTitleWithHidde();
                    uiCtrl.showAdventure(false);
                    uiCtrl.showRankButton(false);
                }
                break;

            #endregion

            #region 到冒险副本
            case 4:
                {
                    createDungeonsUI();
                    mDgListView.transform.localPosition = v3_OutLocalPos;
                    EaseEffect(mDgListView.gameObject, csMainView.gameObject);
                    csMainView.didHiddenView();

                    mViewState = VIEWState.Dungeons_State;
                    uiCtrl.AdventureType = 0;
                    uiCtrl.Title_Cur2Sub();
                    uiCtrl.haveNewAdventure(false);
                    uiCtrl.showRankButton(false);
                    uiCtrl.showAdventure(TALVENOConst.BShowTJP);
                    uiCtrl.freshCurrentTitleWithHidde();
                }
                break;

            #endregion


            case 8:
                {
                    if (m_Mission == null)
                    {
                        m_Mission = Mission.Create(this.gameObject);
                        m_Mission.myOnClickIndex += OnClickIndex;
                    }
                    // The mission menu is created and parked but not shown, so OnBack from
                    // MissionView can slide it in as MissionInfo.
                    m_Mission.GetObj().transform.localPosition = v3_OutLocalPos;

                    if (mMissionView == null)
                    {
                        mMissionView = TALVENOMissionView.CreateMissionView();
                        mMissionView.transform.parent = this.transform;
                    }
                    mViewState = VIEWState.MissionView;
                    mMissionView.freshUIWithData();
                    mMissionView.transform.localPosition = v3_OutLocalPos;
                    EaseEffect(mMissionView.gameObject, csMainView.gameObject);
                    uiCtrl.SetBackgroundActive(true, 0.3f);
                    uiCtrl.Title_Cur2Sub();
                    uiCtrl.freshCurrentTitleWithHidde();
                }
                break;
        }
        return true;
    }

    public void OnBtnMainView(int index)
    {
        // Index 13 also re-enables the ranking button, found by its object name, before the
        // side-menu toggle below.
        if (index == 13)
        {
            GameObject rankingButton = GameObject.Find("btn_google_ranking");
            if (rankingButton != null)
            {
                rankingButton.SetActive(true);
            }
        }

        switch (index)
        {
            //event for limited time sale
            case 300:
                Debug.Log("KAI limited time sale clicked");
                // Records that the limited-time popup was opened by the player. When it closes,
                // AlertViewWithBehaviourEnd then skips moving on to the monthly reward. The popup
                // opens only if it is not already shown and ResponseLimitedTime has stored a
                // bundle.
                limited_sale_clicked = true;
                if (!TALVENOLimitedTimeEventView.shown && onApplicationLaunched.shopController.mLimitedTimeBundle != null)
                {
                    TALVENOLimitedTimeEventView limitedTime = TALVENOLimitedTimeEventView.CreateLimitedTimeEventView();
                    limitedTime.alertTag = 999;
                    limitedTime.myAlertViewBehaviour += AlertViewWithBehaviourEnd;
                    limitedTime.showView();
                    limitedTime.FreshUIWithData(onApplicationLaunched.shopController.mLimitedTimeBundle);
                }
                break;
            #region 跳转到升级奖励
            case 20:
                {
                    if (mLRUIManager == null)
                    {
                        // Level-reward screen, created once and parked before its first slide.
                        mLRUIManager = NewLevelRewardUIManager.createNewRewardUI();
                        mLRUIManager.transform.parent = this.transform;
                        mLRUIManager.transform.localPosition = v3_OutLocalPos;
                    }
                    EaseEffect(mLRUIManager.gameObject, csMainView.gameObject);
                    csMainView.didHiddenView();
                    // This screen hides top info and the bottom bar; OnBack from NEW_LV_Reward
                    // turns both back on.
                    mViewState = VIEWState.NEW_LV_Reward;
                    uiCtrl.Title_Position(1);
                    uiCtrl.Title_Cur2Sub();
                    uiCtrl.freshCurrentTitleWithHidde();
                    uiCtrl.showAdventure(false);
                    uiCtrl.showRankButton(false);
                    uiCtrl.SetTopInfoActive(false);
                    uiCtrl.SetBottomActive(false);
                    break;
                }
            #endregion
            #region 跳转到神兽队伍
            case 5: // 跳转宠物队伍
                {
                    // Keeps the shown pet model alive through uiDidHiddenPart, because the team
                    // screen belongs to another part.
                    lst_DontDelete.Add(IDObject.petInfo);
                    uiCtrl.ViewToTeam();
                }
                break;

            #endregion

            #region 跳转到限时活动副本

            case 6:
                {
                    createTimeDungeonsUI();
                    mTDgListView.transform.localPosition = v3_OutLocalPos;
                    EaseEffect(mTDgListView.gameObject, csMainView.gameObject); // 主界面消失
                    csMainView.didHiddenView();
                    mViewState = VIEWState.TimeDungeons_State;
                    uiCtrl.AdventureType = 1;
                    uiCtrl.Title_Cur2Sub();
                    uiCtrl.freshCurrentTitleWithHidde();
                    uiCtrl.showAdventure(false);
                    uiCtrl.showRankButton(false);
                }
                break;

            #endregion

            #region 到冒险副本
            case 4:
                {

                    createDungeonsUI();
                    mDgListView.transform.localPosition = v3_OutLocalPos;
                    EaseEffect(mDgListView.gameObject, csMainView.gameObject);
                    csMainView.didHiddenView();

                    mViewState = VIEWState.Dungeons_State;
                    uiCtrl.AdventureType = 0;
                    uiCtrl.Title_Cur2Sub();
                    uiCtrl.haveNewAdventure(false);
                    uiCtrl.showRankButton(false);
                    uiCtrl.showAdventure(TALVENOConst.BShowTJP);
                    uiCtrl.freshCurrentTitleWithHidde();
                    if (TALVENOHelpManager.self.needShowHelp2())
                    {
                        BanHelpTool.Instance.Destroy();
                    }
                }
                break;

            #endregion

            #region 奖励页面

            case 0:
                {
                    if (mRewardView == null)
                    {
                        mRewardView = RewardView.CreateRewardView();

                        mRewardView.transform.parent = this.transform;
                        mRewardView.myAlertViewBehaviour += AlertViewWithBehaviour;
                        mRewardView.alertTag = 3;
                    }
                    mRewardView.transform.localPosition = v3_OutLocalPos;
                    mViewState = VIEWState.RewardView_State;
                    EaseEffect(mRewardView.gameObject, csMainView.gameObject);
                    csMainView.didHiddenView();
                    uiCtrl.Title_Cur2Sub();
                    uiCtrl.freshCurrentTitleWithHidde();
                }
                break;
            #endregion

            #region 点击竞技场
            case 2:
                {
                    // PVP needs an extended team and level 20. Without the team, the extension
                    // window opens. Below level 20, an error prompt uses string 16791 with 20 in
                    // place of #.
                    if (pdCtrl.hasBeenExtendedTeam)
                    {

                        if (pCtrl.ur_level >= 20)
                        {
                            // jump to the pvp main mView
                            Conntecting.ShowView(2036);

                            // The handler is removed before being added, so repeated taps leave
                            // one registration. ShowPVPView hides the connecting view when the
                            // base info arrives.
                            PVPDataManager.Init();
                            TALVENONetController.netCtrlInstance.DeleteRespondEventMethod(ShowPVPView);
                            TALVENONetController.netCtrlInstance.RegisterRespondMethod(ShowPVPView);
                            TALVENONetController.netCtrlInstance.RequestPVPBaseInfo();
                        }
                        else
                        {
                            string tipStr = StringsController.GetString(16791);
                            tipStr = tipStr.Replace("#", 20.ToString());
                            UIPrompt.ShowErrorPrompt(tipStr, null);
                            GooglePlusAccountManager.doSendZenrerixEvent(GooglePlusAccountManager.ZENRERIX_EVENTS.DT_TAP_LEVL_NOT_ENOUGH_PVP, null, null);
                            Adjust.trackEvent("hjaazy");
                        }
                    }
                    else
                    {
                        TALVENOPart2Controller.part2Ctrl.popUpExtendTeamWindow();
                    }

                }
                break;
            #endregion

            #region 精灵插图

            case 7: // 精灵手册
                {
                    // The daily slot is hidden while the album is open; OnBack from
                    // PetIllustrations shows it again.
                    if (dailySlot)
                    {
                        dailySlot.SetActive(false);
                    }

                    if (petIllustrations == null)
                    {
                        petIllustrations = TALVENOPetIllustrations.CreataPetIllustrationsView();
                        petIllustrations.transform.parent = transform;

                        // Selecting a pet in the album opens its detail through
                        // registerShowPetInfo; the subscription is made only when the view is
                        // first created.
                        petIllustrations.mySelectPetWithPetData += registerShowPetInfo;
                    }
                    mViewState = VIEWState.PetIllustrations;
                    petIllustrations.reloadPetIllustrations();
                    petIllustrations.transform.localPosition = v3_OutLocalPos;
                    EaseEffect(petIllustrations.gameObject, csMainView.gameObject);
                    csMainView.didHiddenView();

                    uiCtrl.SetBackgroundActive(true, 0.3f);
                    uiCtrl.Title_Cur2Sub();
                    uiCtrl.freshCurrentTitleWithHidde();
                    GooglePlusAccountManager.doSendZenrerixEvent(GooglePlusAccountManager.ZENRERIX_EVENTS.DT_TAP_ALBUM, null, null);
                    Adjust.trackEvent("gpzf15");
                }
                break;

            #endregion

            #region 跳转到任务界面
            case 8:
                {
                    if (m_Mission == null)
                    {
                        m_Mission = Mission.Create(this.gameObject);
                        m_Mission.myOnClickIndex += OnClickIndex;
                    }

                    mViewState = VIEWState.MissionInfo;
                    EaseEffect(m_Mission.GetObj(), csMainView.gameObject);
                    csMainView.didHiddenView();
                    uiCtrl.SetBackgroundActive(true, 0.3f);
                    uiCtrl.Title_Cur2Sub();
                    uiCtrl.freshCurrentTitleWithHidde();
                }
                break;

            #endregion

            #region 跳转到CG
            case 9:
                {
                    if (mGRView == null)
                    {
                        mGRView = TALVENOGameRaidersView.CreateGRView();
                        mGRView.transform.parent = transform;
                        mGRView.transform.localPosition = v3_OutLocalPos;
                    }
                    EaseEffect(mGRView.gameObject, csMainView.gameObject);
                    csMainView.didHiddenView();
                    mViewState = VIEWState.RaidersView;
                    uiCtrl.Title_Position(1);
                    uiCtrl.Title_Cur2Sub();
                    uiCtrl.freshCurrentTitleWithHidde();
                    uiCtrl.SetTopInfoActive(false);

                }
                break;

            #endregion

            #region Excess 异化系统
            case 10:
                {
                    if (mExcessManager == null)
                    {
                        mExcessManager = ExcessManager.CreateExcessManager();
                        mExcessManager.transform.parent = transform;
                        mExcessManager.transform.localPosition = v3_OutLocalPos;
                    }
                    EaseEffect(mExcessManager.gameObject, csMainView.gameObject);
                    // ExcessManagerActive makes the view visible after 0.35 s, and only if the
                    // state is still Excess at that moment.
                    StartCoroutine(ExcessManagerActive());
                    csMainView.didHiddenView();
                    mViewState = VIEWState.Excess;
                    uiCtrl.Title_Position(1);
                    uiCtrl.Title_Cur2Sub();
                    uiCtrl.freshCurrentTitleWithHidde();
                    uiCtrl.SetTopInfoActive(false);
                }
                break;
            #endregion

            #region 寻访之门 refresh 1/26/2015
            case 11:
                {
                    if (mRecruitSystem == null)
                    {
                        mRecruitSystem = RecruitSystem.CreateRecruitSystem();
                        mRecruitSystem.transform.parent = transform;
                        mRecruitSystem.transform.localPosition = v3_OutLocalPos;
                    }
                    EaseEffect(mRecruitSystem.gameObject, csMainView.gameObject);
                    mRecruitSystem.SetVisible(true);
                    csMainView.didHiddenView();
                    mViewState = VIEWState.Recruit;
                    uiCtrl.Title_Position(1);
                    uiCtrl.SetBackgroundActive(true, 0.3f);
                    uiCtrl.showRankButton(true);
                    uiCtrl.Title_Cur2Sub();
                    uiCtrl.freshCurrentTitleWithHidde();
                    uiCtrl.freshCurrentSubTitleRank();
                    uiCtrl.SetTopInfoActive(false);
                }
                break;
            #endregion

            #region 每日目标 refrech 2/5/2015
            case 15:
                {
                    // The day mission view is built only after the state response arrives in
                    // ShowDayMission; the handler is removed before being added, so there is one
                    // registration.
                    TALVENONetController.netCtrlInstance.DeleteRespondEventMethod(ShowDayMission);
                    TALVENONetController.netCtrlInstance.RegisterRespondMethod(ShowDayMission);
                    TALVENONetController.netCtrlInstance.RequestDayMissionState();
                    GooglePlusAccountManager.doSendZenrerixEvent(GooglePlusAccountManager.ZENRERIX_EVENTS.DT_TAP_DAILY_TASK_GOALS, null, null);
                    Adjust.trackEvent("9xmv3j");
                }
                break;
            #endregion

            #region 排行榜 refresh 2/10/2015
            case 12:
                {
                    if (dailySlot)
                    {
                        dailySlot.SetActive(false);
                    }

                    // RankDataManager calls ShowRank when the list is ready. The daily slot is
                    // hidden first and shown again by OnBack or uiResetPart.
                    RankDataManager.RequestRankList(ShowRank);
                }
                break;

            #endregion

            #region 曝光平台公告
            case 200:
                {
                    // Calls onLaunchPlayerPopup on the current Android activity through the Unity
                    // player class.
                    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                    jo.Call("onLaunchPlayerPopup");
                }
                break;
            #endregion

            #region 2015.5.8 refresh regarding to ui movement
            case 13:
                {
                    // Side-menu toggle. A rotation y of 0 matches the closed layout that
                    // uiDidHiddenPart and uiResetPart restore (menu x 7.947, y 0), so the menu
                    // slides to x 3.759; otherwise it slides back to 7.947. SetArrows flips the
                    // arrow 0.1 s later.
                    Quaternion temp_Qu = csMainView.arrows.transform.localRotation;
                    if (temp_Qu.y == 0)
                    {
                        ObjectEaseDelay(csMainView.Menu_item, new Vector3(3.759265f, 0.9509391f, -0.8009109f), 0.1f);
                        StartCoroutine(SetArrows());

                    }
                    else
                    {
                        ObjectEaseDelay(csMainView.Menu_item, new Vector3(7.947034f, 0.9509391f, -0.8009109f), 0.1f);
                        StartCoroutine(SetArrows());

                    }

                    GooglePlusAccountManager.doSendZenrerixEvent(GooglePlusAccountManager.ZENRERIX_EVENTS.DT_TAP_SIDE_MENU, null, null);
                }

                break;

            #endregion

            #region 公告

            case 14:
                {
                    // Notice data is fetched only while BulletinData holds none; once it does,
                    // later taps show the cached data without a request.
                    if (null == BulletinData.Instance.data)
                    {
                        Conntecting.ShowView(2036);
                        TALVENONetController.netCtrlInstance.DeleteRespondEventMethod(ShowBulletinInfo);
                        TALVENONetController.netCtrlInstance.RegisterRespondMethod(ShowBulletinInfo);
                        TALVENONetController.netCtrlInstance.RequestBulletinInfo();
                    }
                    else
                    {
                        // 公告数据非空对其进行下一步操作
                        ShowBulletin();
                    }

                }
                break;
            #endregion

            #region 历炼场
            case 16:
                {
                    if (mExcessManager == null)
                    {
                        mExcessManager = ExcessManager.CreateExcessManager();
                        mExcessManager.transform.parent = transform;
                        mExcessManager.transform.localPosition = v3_OutLocalPos;
                    }
                    EaseEffect(mExcessManager.gameObject, csMainView.gameObject);
                    uiCtrl.Title_Position(1);
                    uiCtrl.Title_Cur2Sub();
                    uiCtrl.freshCurrentTitleWithHidde();
                    // Opens the Wish page of the excess view directly, instead of the delayed
                    // SetVisible used by case 10.
                    mExcessManager.ShowExcessView(EExcessType.Wish);
                    csMainView.didHiddenView();
                    mViewState = VIEWState.Excess;
                    uiCtrl.SetTopInfoActive(false);

                }
                break;
            #endregion

            #region 跳转到充值和优惠卡类型
            case 100:
                {
                    // Sets the flag that part 3 reads, then switches the UI to part index 2.
                    TALVENOPart3Controller.part3Instance.bFirstTehui = true;
                    SQYUIController.uiCtrlInstance.OnBtnPartWithIndex(2);
                }
                break;
            #endregion

            #region 跳转到好友界面
            case 17:
                {
                    if (mKKFriendListView == null)
                    {
                        mKKFriendListView = KKFriendListView.CreateKKFriendListView();
                        mKKFriendListView.transform.parent = transform;
                        mKKFriendListView.transform.localPosition = v3_OutLocalPos;
                    }
                    mViewState = VIEWState.KAKAO;
                    EaseEffect(mKKFriendListView.gameObject, csMainView.gameObject);

                    uiCtrl.Title_Position(1);
                    uiCtrl.SetBackgroundActive(true, 0.3f);
                    uiCtrl.Title_Cur2Sub();
                    uiCtrl.freshCurrentTitleWithHidde();
                    uiCtrl.freshCurrentSubTitleRank();
                    uiCtrl.SetTopInfoActive(false);
                }
                break;
            #endregion
            default:
                {
                }
                break;
        }
    }

    public void KKFriendList2Accept()
    {
        // Gift-accept page reached from the friend list. OnBack from KAKAO_Accept slides the list
        // back in.
        if (mKKAcceptGiftView == null)
        {
            mKKAcceptGiftView = KKAcceptPresentView.CreateKKAcceptPressentView();
            mKKAcceptGiftView.transform.parent = transform;
            mKKAcceptGiftView.transform.localPosition = v3_OutLocalPos;
        }
        mKKAcceptGiftView.FreshUIWithData();
        mViewState = VIEWState.KAKAO_Accept;
        EaseEffect(mKKAcceptGiftView.gameObject, mKKFriendListView.gameObject);


        uiCtrl.Title_Cur2Sub();
        uiCtrl.freshCurrentTitleWithHidde();
    }

    private IEnumerator SetArrows()
    {
        // After 0.1 s, writes the y component of the arrow's rotation quaternion, toggling it
        // between 0 and 180. Case 13 reads the same component to choose the menu position.
        yield return new WaitForSeconds(0.1f);
        Quaternion temp_Qu = csMainView.arrows.transform.localRotation;
        if (temp_Qu.y == 0)
        {
            temp_Qu.y = 180;
        }
        else
        {
            temp_Qu.y = 0;

        }
        csMainView.arrows.transform.localRotation = temp_Qu;
    }
    private IEnumerator ExcessManagerActive()
    {
        // Waits 0.35 s. If the player left the Excess state in the meantime, the view stays
        // hidden.
        yield return new WaitForSeconds(0.35f);

        if (mViewState == VIEWState.Excess && mExcessManager != null)
        {
            mExcessManager.SetVisible(true);
        }
    }

    private void ShowDayMission(object obj)
    {
        // Removes itself, then builds the view only for a non-error DayMissionStateResponse; an
        // error is shown as a prompt.
        TALVENONetController.netCtrlInstance.DeleteRespondEventMethod(ShowDayMission);
        DayMissionStateResponse response = obj as DayMissionStateResponse;
        if (response != null)
        {
            if (response.status == Response.ERROR)
            {
                UIPrompt.ShowErrorPrompt(response.errorCode, null);
            }
            else
            {
                if (mDayMissionManager == null)
                {
                    mDayMissionManager = DayMissionManager.CreateDayMission();
                    mDayMissionManager.transform.parent = transform;
                    mDayMissionManager.transform.localPosition = v3_OutLocalPos;
                }
                // The response data is converted before the view is made visible, so the view sees
                // the new state.
                DayMissionDataManager.TransformData(response.data);
                mDayMissionManager.SetVisible(true);
                EaseEffect(mDayMissionManager.gameObject, csMainView.gameObject);
                csMainView.didHiddenView();
                mViewState = VIEWState.DayMission;
                uiCtrl.Title_Position(0);
                uiCtrl.SetBackgroundActive(true, 0.3f);
                uiCtrl.Title_Cur2Sub();
                uiCtrl.freshCurrentTitleWithHidde();
            }
        }
    }

    private void ShowRank()
    {
        // Opens the ranking screen with the title raised and top info hidden, and sends the
        // rankings tap analytics.
        if (mRankManager == null)
        {
            mRankManager = RankManager.CreateRankManager();
            mRankManager.transform.parent = transform;
            mRankManager.transform.localPosition = v3_OutLocalPos;
        }
        mRankManager.SetVisible(true);
        EaseEffect(mRankManager.gameObject, csMainView.gameObject);
        csMainView.didHiddenView();
        mViewState = VIEWState.Ranking;
        uiCtrl.Title_Position(1);
        uiCtrl.SetBackgroundActive(true, 0.3f);
        uiCtrl.Title_Cur2Sub();
        uiCtrl.freshCurrentTitleWithHidde();
        uiCtrl.SetTopInfoActive(false);
        GooglePlusAccountManager.doSendZenrerixEvent(GooglePlusAccountManager.ZENRERIX_EVENTS.DT_TAP_RANKINGS, null, null);


        Adjust.trackEvent("naj91l");
    }

    private void ShowPVPView(object obj)
    {
        // Answer to the PVP base info request. The PVP view opens only for a non-error
        // PvpBaseInfoResponse, and any other object leaves the connecting view up.
        TALVENONetController.netCtrlInstance.DeleteRespondEventMethod(ShowPVPView);
        PvpBaseInfoResponse response = obj as PvpBaseInfoResponse;
        if (response != null)
        {
            Conntecting.HiddenView();
            if (response.status == Response.ERROR)
            {
                UIPrompt.ShowErrorPrompt(response.errorCode, null);
            }
            else
            {
                ShowPVPView();
            }
        }
    }


    private void ShowPVPView()
    {
        // Creates the PVP system once, then shows it in place of the main view.
        if (mPVPSystem == null)
        {
            mPVPSystem = PVPSystem.CreatePVPSystem();
            mPVPSystem.transform.parent = transform;
            mPVPSystem.transform.localPosition = v3_OutLocalPos;
        }
        mPVPSystem.SetVisible(true);
        EaseEffect(mPVPSystem.gameObject, csMainView.gameObject);
        csMainView.didHiddenView();
        mViewState = VIEWState.PVPMain_State;
        uiCtrl.Title_Position(1);
        uiCtrl.freshCurrentTitleWithHidde();
        uiCtrl.SetTopInfoActive(false);

        // A positive pvpJump, set from the notice screen, opens that page and is reset to -1. A
        // state whose int value is 0 is never jumped to.
        if (pvpJump > 0)
        {
            mPVPSystem.OnPrimaryClicked(pvpJump);
            pvpJump = -1;
        }
    }

    private void ShowPVPCalc(object obj)
    {
        // Answer to a PVP result request, registered by requestPvpCalc.
        TALVENONetController.netCtrlInstance.DeleteRespondEventMethod(ShowPVPCalc);
        PvpCalcInfoResponse response = obj as PvpCalcInfoResponse;
        if (response != null)
        {
            Conntecting.HiddenView();
            if (response.status == Response.ERROR)
            {
                // On error, the main view is put back at the in position and shown again once the
                // prompt closes, because the battle return left nothing else on screen.
                csMainView.transform.localPosition = v3_InLocalPos;
                UIPrompt.ShowErrorPrompt(response.errorCode, csMainView.didShowView);
            }
            else
            {
                ShowCalc();
            }
        }
    }

    public void ShowCalc()
    {
        // Shows the PVP result page. Used after the result answer, and by requestPvpCalc directly
        // in help mode.
        if (mPVPSystem == null)
        {
            mPVPSystem = PVPSystem.CreatePVPSystem();
            mPVPSystem.transform.parent = transform;
            mPVPSystem.transform.localPosition = v3_OutLocalPos;
        }
        mPVPSystem.ShowCalc();
        EaseEffect(mPVPSystem.gameObject, csMainView.gameObject);
        csMainView.didHiddenView();
        mViewState = VIEWState.PVPMain_State;
        uiCtrl.Title_Position(1);
        uiCtrl.SetTopInfoActive(false);
    }

    private void ShowBulletinInfo(object obj)
    {
        // Answer to the notice request. The connecting view is hidden whatever the answer is.
        TALVENONetController.netCtrlInstance.DeleteRespondEventMethod(ShowBulletinInfo);
        Conntecting.HiddenView();
        BulletinInfoResponse response = obj as BulletinInfoResponse;
        if (response != null)
        {
            if (response.status == Response.ERROR)
            {
                UIPrompt.ShowErrorPrompt(response.errorCode, null);
            }
            else
            {
                ShowBulletin();
            }
        }
    }

    private void ShowBulletin()
    {
        // The notice view is loaded once from its prefab path. Every opening shows the data cached
        // in BulletinData.
        if (mBulletinJump == null)
        {
            mBulletinJump = FhjLoadPrefab.GetPrefabClass<BulletinJump>("Pack/fhjPrefabs/");
            mBulletinJump.transform.parent = transform;
            mBulletinJump.transform.localPosition = v3_OutLocalPos;
        }
        mBulletinJump.ShowView(BulletinData.Instance.data);
        EaseEffect(mBulletinJump.gameObject, csMainView.gameObject);
        csMainView.didHiddenView();
        mViewState = VIEWState.NOTICE;
        uiCtrl.SetBackgroundActive(true, 0.3f);
        uiCtrl.Title_Cur2Sub();
        uiCtrl.freshCurrentTitleWithHidde();
    }

    /// <summary>
    /// 从公告界面跳转，index==-1表示直接退回
    /// </summary>
    public bool BulletinJumpWith(int index)
    {
        // Leaves the notice screen with OnBack, then opens the main-menu index. It returns true
        // only when the notice view exists and index ≥ 0; -1 just goes back.
        if (mBulletinJump != null)
        {
            OnBack();
            if (index >= 0)
            {
                OnBtnMainView(index);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Page to open the next time the PVP view appears; -1 means none.
    /// </summary>
    private int pvpJump = -1;
    public void BulletinJumpToPVP(EPVPViewState state)
    {
        // Set after OnBtnMainView(2) has sent the base-info request, and read when the answer
        // opens the view. If PVP is refused (team or level), the value stays until a later PVP
        // opening.
        if (BulletinJumpWith(2))
        {
            pvpJump = (int)state;
        }
    }

    #endregion

    #region Mission
    private void OnClickIndex(int index)
    {
        // Index 0 opens the mission detail list from the mission menu.
        if (index == 0)
        {
            if (mMissionView == null)
            {
                mMissionView = TALVENOMissionView.CreateMissionView();
                mMissionView.transform.parent = transform;
            }
            mViewState = VIEWState.MissionView;
            mMissionView.freshUIWithData();
            EaseEffect(mMissionView.gameObject, m_Mission.GetObj());
            uiCtrl.SetBackgroundActive(true, 0.3f);
            uiCtrl.Title_Cur2Sub();
            uiCtrl.freshCurrentTitleWithHidde();
        }
        else if (index == 1)
        {
            // Opens the secret mission for the first of today's tasks below 100 percent progress,
            // in the collection's enumeration order; secretShown stops later tasks from replacing
            // it. With no tasks, or all at 100, alert 1 with string 2062 is shown instead.
            if (onApplicationLaunched.mainTaskController.todayMainTaskList.Count != 0)
            {
                bool secretShown = false;
                foreach (MainTaskUI mainTask in onApplicationLaunched.mainTaskController.todayMainTaskList.Values)
                {
                    if (mainTask.totalProgress < 100 && secretShown == false)
                    {
                        // open secret task
                        if (m_SecretMission == null)
                        {
                            m_SecretMission = SecretMission.Create(mainTask);
                            m_SecretMission.transform.parent = transform;
                        }
                        else
                        {
                            m_SecretMission.RefreshData(mainTask);
                        }
                        mViewState = VIEWState.MissionSecret;
                        EaseEffect(m_SecretMission.gameObject, m_Mission.GetObj());
                        uiCtrl.SetBackgroundActive(true, 0.3f);
                        uiCtrl.Title_Cur2Sub();
                        uiCtrl.freshCurrentTitleWithHidde();

                        secretShown = true;
                    }
                }

                if (secretShown == false)
                {
                    string[] strs = { StringsController.GetString(2062), StringsController.GetString(22) };
                    TALVENOAlertView av = TALVENOAlertView.CreateAlertView(1, strs);
                    av.myAlertViewBehaviour += onBtnOk;
                    av.showView();
                }
            }
            else
            {
                string[] strs = { StringsController.GetString(2062), StringsController.GetString(22) };
                TALVENOAlertView av = TALVENOAlertView.CreateAlertView(1, strs);
                av.myAlertViewBehaviour += onBtnOk;
                av.showView();
            }
        }
    }

    private void onBtnOk(MDAlertBehaviour ab, MDBaseAlertView alertView)
    {
        // OK and cancel both hide the alert, and it is destroyed once hidden.
        if (ab == MDAlertBehaviour.CLICK_OK)
        {
            alertView.hiddenView();
        }
        else if (ab == MDAlertBehaviour.CLICK_CANCEL)
        {
            alertView.hiddenView();
        }
        else if (ab == MDAlertBehaviour.VIEW_DID_HIDDEN)
        {
            DestroyObject(alertView.gameObject);
        }
    }
    #endregion

    public void SelectRaiders(Raiders raiders)
    {
        // KingID 1 shows the description view, and 2 shows the strengthen list built from
        // King_Include. Any other id only refreshes the title, with the state unchanged.
        mRaiders = raiders;
        if (raiders.KingID == 1)
        {
            if (mGRmvDesView == null)
            {
                mGRmvDesView = SQYGRMainViewDes.CreateGRMainView();
                mGRmvDesView.transform.parent = transform;
                mGRmvDesView.transform.localPosition = v3_OutLocalPos;
            }
            EaseEffect(mGRmvDesView.gameObject, mGRView.gameObject);
            mViewState = VIEWState.RaidersItem1;
        }
        else if (raiders.KingID == 2)
        {
            if (mGRHowStrongView == null)
            {
                mGRHowStrongView = SQYGRHowToStrong.CreateStrongView();
                mGRHowStrongView.transform.parent = transform;
                mGRHowStrongView.transform.localPosition = v3_OutLocalPos;
            }
            mGRHowStrongView.FreshUI(raiders.King_Include);
            EaseEffect(mGRHowStrongView.gameObject, mGRView.gameObject);
            mViewState = VIEWState.RaidersItem2;
        }
        uiCtrl.Title_Cur2Sub();
        uiCtrl.freshCurrentTitleWithHidde();
    }

    public void SelectHowStrongItem(RaidersItem ri)
    {
        // Detail for one strengthen item, slid in over the strengthen list; OnBack returns to
        // RaidersItem2.
        if (mStrongItemView == null)
        {
            mStrongItemView = SQYGRStrongItemView.CreateStrongItemView();
            mStrongItemView.transform.parent = transform;
        }
        mStrongItemView.transform.localPosition = v3_OutLocalPos;
        mStrongItemView.FreshUIWithRaiderItem(ri);
        EaseEffect(mStrongItemView.gameObject, mGRHowStrongView.gameObject);
        mViewState = VIEWState.GRStrongItem;
        uiCtrl.Title_Cur2Sub();
        uiCtrl.freshCurrentTitleWithHidde();
    }

    /// <summary>
    /// 精灵图鉴显示宠物信息
    /// </summary>
    /// <param name="pData"></param>
    /// <param name="petIttd"></param>
    private void registerShowPetInfo(PetData pData, PetIllustrationsData petIttd)
    {
        // Album pet detail. The model for pData.number is generated for display and removed by
        // OnBack from PetDataInfo.
        if (qgPetInformation == null)
        {
            qgPetInformation = QGPetInformation.CreatePetInfo();
            qgPetInformation.transform.parent = transform;
        }
        currentPetData = pData;
        mViewState = VIEWState.PetDataInfo;

        qgPetInformation.updateInfoWithPet(pData, false);
        qgPetInformation.CreateBackground(petIttd.describe);

        EaseEffect(qgPetInformation.gameObject, petIllustrations.gameObject);
        ShowOne.soInstance.GenerateEnemy(pData.number);

        uiCtrl.SetBackgroundActive(false, 0.3f);
        uiCtrl.SetBottomActive(false);
        uiCtrl.bCanClickButtons = true;
        uiCtrl.Title_Cur2Sub();
        uiCtrl.freshCurrentTitleWithHidde();
    }

    private void DailyRewardViewDelegate(int flag)
    {
        // 创建或者销毁
        switch (flag)
        {
            // Flag 9 creates the daily reward view once, 10 moves on to the notices, and 11 and 12
            // drop the references once the view or its controller is gone.
            case 10:
                ViewJumpToNotice();
                break;
            case 11:
                mDailyRewardView = null;
                break;
            case 12:
                mDailyRewardCtr = null;
                break;
            case 9:
                {
                    if (mDailyRewardView == null)
                    {
                        mDailyRewardView = QQDailyRewardView.CreateView();
                        mDailyRewardView.transform.parent = this.transform;
                        mDailyRewardView.myDelegateBehaviour += DailyRewardViewDelegate;
                    }
                }
                break;
        }
    }
    private void AlertViewWithBehaviourEnd(MDAlertBehaviour ab, MDBaseAlertView alertView)
    {

        // Handles the startup popups by tag: 30 rating prompt, 40 daily reward, 999 limited-time
        // or monthly view, 1000 limited-time confirm, 50 share result and 66 share retry.
        int alertTag = alertView.alertTag;
        switch (ab)
        {
            case MDAlertBehaviour.CLICK_OK:
                {
                    alertView.hiddenView();
                    if (alertTag == 30) // 打分
                    {
                        // The rating answer is stored under KEY_APPRAISAL: OK or cancel writes 2,
                        // and the other button writes 1.
                        PlayerPrefs.SetInt(KEY_APPRAISAL, 2);
                    }
                    else if (alertTag == 999)
                    {
                        // LIMITED TIME EVENT
                        Debug.Log("KAI Limited time view ok pressed");
                        // OK on a tag 999 view opens a confirm dialog tagged 1000. When the popup
                        // came from the startup chain rather than the main-view button, the chain
                        // also moves on to the monthly reward.
                        LimitedTimeConfirmDialog limitTimeConfirmDialog = LimitedTimeConfirmDialog.CreateLimitedTimeConfirmDialog();
                        limitTimeConfirmDialog.myAlertViewBehaviour += AlertViewWithBehaviourEnd;
                        limitTimeConfirmDialog.transform.parent = this.transform;
                        limitTimeConfirmDialog.transform.localPosition = new Vector3(0, 0, -13.0f);
                        limitTimeConfirmDialog.alertTag = 1000;
                        csMainView.updateLimitedTimeView();
                        limitTimeConfirmDialog.showView();

                        if (!limited_sale_clicked)
                        {
                            Debug.LogError("limit sale click is false");
                            CheckForMonthlyReward();
                        }

                    }
                    else if (alertTag == 1000)
                    {
                        //LIMITED TIME EVENT
                        Conntecting.HiddenView();
                    }
                    else if (alertTag == 40)
                    {
                        // Closing the daily reward view, by OK or by the other button, moves the
                        // startup chain on to the limited-time event.
                        CheckForLimitedTimeEvent();
                    }
                    else if (alertTag == 60)
                    {
                        // 分享到facebook
                        break;
                    }
                    else if (alertTag == 66)
                    {
                        // Retries the failed share request saved in retryRequest, with the share
                        // handler registered again first.
                        if (retryRequest != null)
                        {
                            netCtrl.RegisterRespondMethod(ResponeseSharedFacebook);
                            netCtrl.RetryWithRequest(retryRequest);
                            Conntecting.ShowView(2036);
                        }
                    }
                }
                break;
            case MDAlertBehaviour.CLICK_CANCEL:
                {
                    alertView.hiddenView();
                    //cancel
                    if (alertTag == 30)
                    {
                        PlayerPrefs.SetInt(KEY_APPRAISAL, 2);
                    }
                    else if (alertTag == 999 || alertTag == 1000)
                    {
                        Debug.Log("KAI Limited time view canceled pressed alerttag" + alertTag);
                        csMainView.updateLimitedTimeView();
                        if (!limited_sale_clicked)
                        {
                            Debug.LogError("limit sale click is false");
                            CheckForMonthlyReward();
                        }
                    }
                }
                break;
            case MDAlertBehaviour.CLICK_OTHER:
                {
                    alertView.hiddenView();

                    // 评价
                    if (alertTag == 30)
                    {
                        PlayerPrefs.SetInt(KEY_APPRAISAL, 1);
                    }
                    else if (alertTag == 40)
                    {
                        Debug.Log("KAI daily reward other button press");

                        CheckForLimitedTimeEvent();
                    }
                    else if (alertTag == 999 || alertTag == 1000)
                    {
                        Debug.Log("KAI Limited time view canceled pressed alerttag" + alertTag);
                        csMainView.updateLimitedTimeView();
                        if (!limited_sale_clicked)
                        {
                            Debug.LogError("limit sale click is false");
                            CheckForMonthlyReward();
                        }
                    }
                }
                break;
            case MDAlertBehaviour.VIEW_DID_HIDDEN:
                {
                    // Only rating and share-result alerts are destroyed here; this handler does
                    // not destroy alerts with other tags.
                    if (alertTag == 30 //  评价
                        || alertTag == 50)
                    {
                        DestroyObject(alertView.gameObject);
                    }
                }
                break;
            case MDAlertBehaviour.VIEW_DID_SHOW:
                break;
            case MDAlertBehaviour.VIEW_WILL_SHOW:
                break;
            case MDAlertBehaviour.VIEW_WILL_HIDDEN:
                break;
        }
    }


    private void facebookSharedDialogFailWithError(string error)
    {
        Conntecting.HiddenView();
    }

    private void facebookSharedDialogSuccess(Dictionary<string, object> dic)
    {
        Conntecting.HiddenView();
    }

    private void AlertViewWithBehaviour(MDAlertBehaviour ab, MDBaseAlertView alertView)
    {
        TALVENO.Log("MDAlertBehaviour=" + ab + ";" + alertView);

        // Handles the menu alerts by tag. OK: 1 notice goes to target info (tag 2); 2 starts the
        // guide or the daily-reward chain; 7 add power; 11 back to sub list; 13 and 22 retry enter
        // or complete; 14 sell pets; 15 add friend; 26 stone shop. Cancel: 14 merge, 15 OnBack.
        int alertTag = alertView.alertTag;
        if (ab == MDAlertBehaviour.CLICK_OK)
        {
            switch (alertTag)
            {
                // 过滤昵称
                case 1:
                    {
                        alertView.hiddenView();
                        AimInfoUI inf = AimInfoUI.CreateAimInfoUI();
                        inf.myAlertViewBehaviour += AlertViewWithBehaviour;
                        inf.transform.parent = this.transform;
                        inf.transform.localPosition = new Vector3(0, 0, -13.0f);
                        inf.alertTag = 2;
                        inf.showView();
                    }
                    break;

                #region 注册成功 弹出系统公告 和 用户教程
                case 2:
                    {
                        alertView.hiddenView();

                        // During the guide the main view slides in. Otherwise the daily-reward
                        // request starts the startup popup chain handled by
                        // ResponeseContinuousDay.
                        if (TALVENOHelpManager.self.needShowHelp())
                        {
                            uiCtrl.ObjectEaseDelay(csMainView.gameObject, base.transform.position + v3_InLocalPos, 0.1f);
                            csMainView.didShowView();
                        }
                        else
                        {
                            Conntecting.ShowView(2036);

                            TALVENONetController.netCtrlInstance.RegisterRespondMethod(ResponeseContinuousDay);
                            TALVENONetController.netCtrlInstance.RequestContinuousDayReward();
                        }
                    }
                    break;

                #endregion

                case 4:
                    {
                        // Tag 4 shows the main view without hiding the alert first.
                        csMainView.didShowView();
                        mViewState = VIEWState.MainView_State;
                    }
                    break;

                #region 体力清零
                case 7:
                    {
                        alertView.hiddenView();
                        SQYUIController.uiCtrlInstance.ReceiveTapButton(SQYUIController.TAP_BTN.TB_AddPower);
                    }
                    break;
                #endregion

                #region 返回冒险主界面

                case 11:
                    {
                        alertView.hiddenView();

                        // Back from a failed completion: return to the sub list if it still
                        // exists, otherwise to the main view.
                        mViewState = VIEWState.SubDungeons_State;
                        if (this.mSubDgListView != null)
                        {
                            uiCtrl.ObjectEase(this.mSubDgListView.gameObject, base.transform.position + v3_InLocalPos);
                        }
                        else
                        {
                            mViewState = VIEWState.MainView_State;
                            uiCtrl.ObjectEase(this.csMainView.gameObject, base.transform.position + v3_InLocalPos);
                            csMainView.didShowView();
                        }
                        uiCtrl.SetBottomActive(true);
                        uiCtrl.Title_Cur2Sub();
                    }
                    break;

                #endregion

                #region 重试进入副本
                case 13:
                    {
                        alertView.hiddenView();
                        // A retry is sent only when a request was saved by the last failure.
                        if (retryRequest != null)
                        {
                            netCtrl.RegisterRespondMethod(ResponseEnterDungeons);
                            netCtrl.RetryWithRequest(retryRequest);
                            Conntecting.ShowView(2036);
                        }

                    }
                    break;
                #endregion

                #region 跳转到神秘商店界面
                case 14:
                    {
                        alertView.hiddenView();
                        SQYUIController.uiCtrlInstance.ViewToSellPet();
                    }
                    break;
                #endregion
                #region 添加新好友
                case 15:
                    {
                        alertView.hiddenView();
                        netCtrl.RegisterRespondMethod(ResponseAddFriend);
                        // Sends a friend request for the last helper. ResponseAddFriend then calls
                        // OnBack to continue after the result screen.
                        netCtrl.RequestAddFriend(TALVENODataManager.getInstance().curFriendHelper.id);
                        Conntecting.ShowView(2036);

                    }
                    break;
                #endregion
                #region 跳转到通关结果
                case 22:
                    {
                        alertView.hiddenView();
                        if (retryRequest != null)
                        {
                            netCtrl.RegisterRespondMethod(ResponseCompeleteDungeons);
                            netCtrl.RetryWithRequest(retryRequest);
                            Conntecting.ShowView(2036);
                        }

                    }
                    break;
                #endregion

                #region 返回上一步
                case 21:
                    {
                        alertView.hiddenView();
                    }
                    break;
                #endregion
                #region 返回上一步 考察机制弃用
                case 12:
                    {
                        alertView.hiddenView();
                    }
                    break;
                #endregion
                #region 恢复幻化石
                case 20:
                    {
                        alertView.hiddenView();
                    }
                    break;
                #endregion
                #region 2.0 通讯奖励
                case 23:
                    {
                        alertView.hiddenView();
                    }
                    break;
                #endregion
                case 24:
                    {
                        alertView.hiddenView();
                    }
                    break;
                #region 体力不足 钻石成功
                case 25:
                    {
                        alertView.hiddenView();
                    }
                    break;
                #endregion

                #region 跳转到神秘商店界面
                case 26:
                    {
                        alertView.hiddenView();
                        SQYUIController.uiCtrlInstance.ViewToStoneShop();
                    }
                    break;
                #endregion
            }
        }
        else if (ab == MDAlertBehaviour.CLICK_CANCEL)
        {
            alertView.hiddenView();

            switch (alertTag)
            {
                #region 跳转到刷新精灵界面
                case 14:
                    {

                        SQYUIController.uiCtrlInstance.ViewToMergePet();

                    }

                    break;
                #endregion
                #region 点击返回按钮 新用户好友
                case 15:
                    {
                        OnBack();
                    }
                    break;
                    #endregion
            }
        }
        else if (ab == MDAlertBehaviour.VIEW_DID_HIDDEN)
        {
            // Every alert handled here is destroyed when hidden, and the main view is shown again
            // along with the connecting view hidden.
            DestroyObject(alertView.gameObject);
            alertView = null;
            csMainView.didShowView();
            Conntecting.HiddenView();
        }
        else if (ab == MDAlertBehaviour.CLICK_OTHER)
        {
            // The other button on tags 7, 13, 21, 22 and 23 keeps the alert open; all other tags
            // hide it.
            if (alertTag != 7 && alertTag != 13 && alertTag != 21 && alertTag != 22 && alertTag != 23)
                alertView.hiddenView();

            if (alertTag == 14)
            {
                // For the full-box alert, the other button opens the box extension view.
                TALVENOExtendPetBoxNumberView petbox = TALVENOExtendPetBoxNumberView.CreateExtendView();
                petbox.ShowAlertView();
            }
            else if (alertTag == 11)
            {
                mViewState = VIEWState.SubDungeons_State;
                if (mSubDgListView != null)
                {
                    uiCtrl.ObjectEase(this.mSubDgListView.gameObject, base.transform.position + v3_InLocalPos);
                }
                else
                {
                    mViewState = VIEWState.MainView_State;
                    uiCtrl.ObjectEase(this.csMainView.gameObject, base.transform.position + v3_InLocalPos);
                    csMainView.didShowView();
                }
                uiCtrl.SetBottomActive(true);
                uiCtrl.Title_Cur2Sub();

            }
        }
    }
    #region gpg achievement
    private void updateGoogleGameAchievements()
    {
        // Builds one string of finished achievement ids joined by "||"; for example, tide and hell
        // sets done give "achievement_tide_overlord||achievement_hell_overlord". It passes that
        // string to onUpdateAchievements on the Android activity. Nothing is sent without a pet
        // controller, a profile, or at least one finished set.
        if (onApplicationLaunched.petController != null && GooglePlusAccountManager.getInstance().profile != null)
        {
            String achievementsCollection = null;
            if (TALVENOPart1Controller.doCheckAchievementDone(achievementTideOverlord))
            {
                achievementsCollection = achievement_tide_overlord;
            }

            if (TALVENOPart1Controller.doCheckAchievementDone(achievementGhostdomRuler))
            {
                if (achievementsCollection != null)
                {
                    achievementsCollection += "||" + achievement_ghostdom_ruler;
                }
                else
                {
                    achievementsCollection = achievement_ghostdom_ruler;
                }
            }

            if (TALVENOPart1Controller.doCheckAchievementDone(achievementHellOverlord))
            {

                if (achievementsCollection != null)
                {
                    achievementsCollection += "||" + achievement_hell_overlord;
                }
                else
                {
                    achievementsCollection = achievement_hell_overlord;
                }
            }

            if (TALVENOPart1Controller.doCheckAchievementDone(achievementRulerOfHeaven))
            {
                if (achievementsCollection != null)
                {
                    achievementsCollection += "||" + achievement_ruler_of_heaven;
                }
                else
                {
                    achievementsCollection = achievement_ruler_of_heaven;
                }
            }

            if (achievementsCollection != null)
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("onUpdateAchievements", new object[] { achievementsCollection });
            }
        }
    }

    private void updateGoogleGamePlayerProfile()
    {
        String achievementId = null;
        // The level tiers pick one tactician id (level 150 gives expert), and a box of MIN_PET_BOX
        // or more appends space dominator; level 150 with box 220 sends
        // "achievement_expert_tactician||achievement_space_dominator". Below level 50 with a
        // smaller box, no achievement string is sent. Experience is sent separately once it
        // reaches MIN_EXP_FOR_LEADER_BOARD.
        if (onApplicationLaunched.playerController != null && GooglePlusAccountManager.getInstance().profile != null)
        {
            if (onApplicationLaunched.playerController.ur_exp >= MIN_EXP_FOR_LEADER_BOARD)
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("onUpdateXpLeaderBoard", new object[] { onApplicationLaunched.playerController.ur_exp });
            }

            if (onApplicationLaunched.playerController.ur_level >= 50)
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                if (onApplicationLaunched.playerController.ur_level >= 50 && onApplicationLaunched.playerController.ur_level < 100)
                {
                    achievementId = achievement_experienced_tactician;
                }
                if (onApplicationLaunched.playerController.ur_level >= 100 && onApplicationLaunched.playerController.ur_level < 200)
                {
                    achievementId = achievement_expert_tactician;
                }
                if (onApplicationLaunched.playerController.ur_level >= 200 && onApplicationLaunched.playerController.ur_level < 300)
                {
                    achievementId = achievement_master_tactician;
                }
                if (onApplicationLaunched.playerController.ur_level >= 300)
                {
                    achievementId = achievement_grand_master_tactician;
                }
            }

            if (onApplicationLaunched.playerController.ur_petBox >= MIN_PET_BOX)
            {
                if (achievementId != null)
                {
                    achievementId += "||" + achievement_space_dominator;
                }
                else
                {
                    achievementId = achievement_space_dominator;
                }
            }

            if (achievementId != null)
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("onUpdateAchievements", new object[] { achievementId });
            }
        }
    }
    #endregion
    private void ViewJumpToNotice()
    {
        // Last step of the startup chain. It opens the notices (index 14) when either URL list has
        // entries, otherwise it slides the main view in.
        string[] arry = onApplicationLaunched.noticeController.downloadUrlsMainView;
        string[] localArry = onApplicationLaunched.noticeController.localUrlsMainView;
        if ((arry != null && arry.Length > 0) || (localArry != null && localArry.Length > 0))
        {
            OnBtnMainView(14);
        }
        else
        {
            uiCtrl.ObjectEaseDelay(csMainView.gameObject, base.transform.position + v3_InLocalPos, 0.1f);
            csMainView.didShowView();
        }
    }
    private void ResponeseSharedFacebook(object obj)
    {
        Conntecting.HiddenView();
        TALVENONetController.netCtrlInstance.DeleteRespondEventMethod(ResponeseSharedFacebook);

        // The response is checked as both types; exactly one cast can match, and the other stays
        // null.
        CommonResponse mCommonResponse = obj as CommonResponse;
        ExceptionResponse eResponse = obj as ExceptionResponse;

        if (mCommonResponse != null)
        {
            if (mCommonResponse.status == Response.ERROR)
            {
                TALVENOAlertView av = TALVENOAlertView.CreateAlertView(50, TALVENO.YEStrings(mCommonResponse.errorCode, 1050));
                av.myAlertViewBehaviour += AlertViewWithBehaviourEnd;
                av.showView();
                // Error 4119 also marks the share view as shown, so it is not offered again.
                if (mCommonResponse.errorCode == 4119)
                {
                    TALVENODataManager.getInstance().bHasShowSharedView = true;
                }
            }
            else
            {
                if (mCommonResponse.data != null && mCommonResponse.data.Length > 0)
                {
                    // On success, a positive first value is shown through string 1390 with that
                    // value in place; any non-empty data marks the share view as shown.
                    if (mCommonResponse.data[0] > 0)
                    {
                        TALVENOAlertView av = TALVENOAlertView.CreateAlertView(50, TALVENO.YEStrings(TALVENO.Replace(1390, mCommonResponse.data[0]), 1050));
                        av.myAlertViewBehaviour += AlertViewWithBehaviourEnd;
                        av.showView();

                    }
                    TALVENODataManager.getInstance().bHasShowSharedView = true;
                }
            }
        }
        else if (eResponse != null)
        {
            // A network exception keeps the request for alert 66, whose OK retries it.
            retryRequest = eResponse.retryRequest;

            TALVENOAlertView av = TALVENOAlertView.CreateAlertView(66, TALVENO.YEStrings(eResponse.exception, 1050, 1059));
            av.myAlertViewBehaviour += AlertViewWithBehaviourEnd;
            av.showView();
        }
    }

    /// <summary>
    /// PlayerPrefs key holding the rating prompt answer, 1 or 2, written by
    /// AlertViewWithBehaviourEnd.
    /// </summary>
    private const string KEY_APPRAISAL = "AppraisalStateKey";
    /// <summary>
    /// Set by OnBtnMainView case 300. While false, closing a limited-time or monthly popup moves
    /// the startup chain on to the monthly reward.
    /// </summary>
    private bool limited_sale_clicked = false;

    private void ResponseMonthlyReward(object obj)
    {
        // shouldJump is never changed in this method, so after optionally showing the monthly view
        // the chain always goes on to the notices, unless the flow came from part 6.
        Debug.LogError("ResponseMonthlyReward callback");
        Conntecting.HiddenView();
        TALVENONetController.netCtrlInstance.DeleteRespondEventMethod(ResponseMonthlyReward);
        ExceptionResponse eResponse = obj as ExceptionResponse;
        MonthlyRewardResponse monthlyResponse = obj as MonthlyRewardResponse;

        bool shouldJump = true;
        if (monthlyResponse != null && monthlyResponse.data != null)
        {
            // A reward already marked "true" is skipped while ShowOnceADay is true; otherwise the
            // view opens with the response data.
            if (monthlyResponse.data[0] != null && monthlyResponse.data[0].rewarded == "true" && ShowOnceADay == true)
            {
                Debug.LogError("ResponseMonthlyReward callback1");
                //只在第一次显示
            }
            else if (monthlyResponse.data[0] != null)
            {
                Debug.LogError("ResponseMonthlyReward callback2");

                // Tagged 999 like the limited-time view, so its buttons take the same branches in
                // AlertViewWithBehaviourEnd.
                TALVENOMonthlyRewardEventView monthlyRewardEventView = TALVENOMonthlyRewardEventView.CreateMonthlyRewardEventView();
                monthlyRewardEventView.alertTag = 999;
                monthlyRewardEventView.myAlertViewBehaviour += AlertViewWithBehaviourEnd;
                monthlyRewardEventView.showView();
                Debug.LogError(" data 0  " + monthlyResponse.data[0]);
                monthlyRewardEventView.FreshUIWithData(monthlyResponse.data);
            }
        }

        if (shouldJump && !TALVENOPart6Controller.getInstance().fromPart6)
        {

            Debug.LogError("ResponseMonthlyReward callback a");
            ViewJumpToNotice();
        }
    }

    private void ResponseLimitedTime(object obj)
    {
        // Every outcome except showing a still-running event goes on to the monthly reward exactly
        // once. That covers an error status, an exception, an expired event, no data and any other
        // response object.
        Debug.Log("KAI ResponseLimitedTime callback");
        Conntecting.HiddenView();
        TALVENONetController.netCtrlInstance.DeleteRespondEventMethod(ResponseLimitedTime);

        ExceptionResponse eResponse = obj as ExceptionResponse;
        LimitedTimeResponse limitedTimeResponse = obj as LimitedTimeResponse;

        bool shouldJump = true;
        if (limitedTimeResponse != null)
        {
            Debug.Log("KAI ResponseLimitedTime callback2");

            if (limitedTimeResponse.status != Response.ERROR)
            {
                if (limitedTimeResponse.data != null && limitedTimeResponse.data.Length > 0)
                {
                    Debug.Log("KAI ResponseLimitedTime callback2");

                    // The bundle is kept even when it has expired, so OnBtnMainView case 300 can
                    // still show it later.
                    onApplicationLaunched.shopController.mLimitedTimeBundle = limitedTimeResponse.data[0];

                    shouldJump = false;
                    // eTime is parsed with DateTime.Parse under the current culture and compared
                    // with local Now. Zero or negative remaining ticks count as over.
                    System.DateTime eTime = System.DateTime.Parse(onApplicationLaunched.shopController.mLimitedTimeBundle.eTime);
                    System.DateTime now = System.DateTime.Now;
                    if ((eTime - now).Ticks <= 0)
                    {
                        Debug.Log("KAI ResponseLimitedTime callback3");
                        shouldJump = true;
                    }
                    else
                    {
                        Debug.Log("KAI ResponseLimitedTime callback4");
                        TALVENOLimitedTimeEventView limitedTime = TALVENOLimitedTimeEventView.CreateLimitedTimeEventView();
                        limitedTime.alertTag = 999;
                        limitedTime.myAlertViewBehaviour += AlertViewWithBehaviourEnd;
                        limitedTime.showView();
                        limitedTime.FreshUIWithData(limitedTimeResponse.data[0]);

                    }

                }
                else
                {
                    shouldJump = false;
                    CheckForMonthlyReward();
                }
            }
        }
        else
        {
            if (eResponse == null)
            {
                Debug.Log("KAI ResponseLimitedTime callback3");
                shouldJump = false;
                CheckForMonthlyReward();
            }

        }
        if (shouldJump)
        {
            CheckForMonthlyReward();
        }
    }

    /// <summary>
    /// Limited time event ui here
    /// </summary>
    private void CheckForLimitedTimeEvent()
    {
        Debug.LogError(" connecting to limited shit1");

        // The connecting view stays up until ResponseLimitedTime hides it.
        Conntecting.ShowView(2036);


        TALVENONetController.netCtrlInstance.RegisterRespondMethod(ResponseLimitedTime);
        TALVENONetController.netCtrlInstance.RequestGetLimitedTimeEvent();
        Debug.LogError(" connecting to limited shit2");
    }

    /// <summary>
    /// monthly reward 此处弹出
    /// </summary>
    public void CheckForMonthlyReward()
    {
        // The connecting view stays up until ResponseMonthlyReward hides it.
        Conntecting.ShowView(2036);

        TALVENONetController.netCtrlInstance.RegisterRespondMethod(ResponseMonthlyReward);
        TALVENONetController.netCtrlInstance.RequestGetMonthlyReward();
    }

    private void AddDailySlot()
    {
        // Instantiates the slot parent and slot prefabs under the object named Part_1.
        GameObject part1Object = GameObject.Find("Part_1");

        Debug.LogError(" onStart");
        UnityEngine.Object slotParentPrefab = Resources.Load("DailySlot/pblotterparent_test") as GameObject;
        UnityEngine.Object slotPrefab = Resources.Load("DailySlot/pblotterytest") as GameObject;
        GameObject slotParent = Instantiate(slotParentPrefab) as GameObject;
        GameObject slot = Instantiate(slotPrefab) as GameObject;

        slotParent.transform.parent = part1Object.transform;
        slot.transform.parent = part1Object.transform;

        // The slot is found again by the name Unity gives an instantiated copy, the prefab name
        // plus "(Clone)". It is shared with the UI controller through SQYUIController.dailyslot.
        dailySlot = GameObject.Find("pblotterytest(Clone)");

        SQYUIController.dailyslot = dailySlot;

    }

    private void ResponeseContinuousDay(object obj)
    {
        // Start of the startup chain. With data, the daily reward view (tag 40) opens and its
        // buttons move on to the limited-time event. Without data, or with an unexpected object,
        // the chain moves on at once; an exception stops it.
        Conntecting.HiddenView();

        TALVENONetController.netCtrlInstance.DeleteRespondEventMethod(ResponeseContinuousDay);
        ExceptionResponse eResponse = obj as ExceptionResponse;
        AddUpResponse addResponse = obj as AddUpResponse;
        bool shouldJump = true;
        if (addResponse != null)
        {
            Debug.LogError("test daily     " + addResponse.status);
            if (addResponse.status != Response.ERROR)
            {
                // Status 3, or a shown daily reward, stores "On" under DailySlot; nothing in this
                // method resets it.
                if (addResponse.status == 3)
                {
                    PlayerPrefs.SetString("DailySlot", "On");
                    PlayerPrefs.Save();
                }

                if (addResponse.data != null)
                {

                    shouldJump = false;
                    TALVENODailyRewardView dailyRewardView = TALVENODailyRewardView.CreateDailyRewardView();
                    dailyRewardView.alertTag = 40;
                    dailyRewardView.myAlertViewBehaviour += AlertViewWithBehaviourEnd;
                    dailyRewardView.FreshUIWithData(addResponse);
                    dailyRewardView.showView();
                    PlayerPrefs.SetString("DailySlot", "On");
                    PlayerPrefs.Save();
                }
                else
                {

                    shouldJump = false;
                    CheckForLimitedTimeEvent();
                }
            }
        }
        else
        {
            if (eResponse == null)
            {
                shouldJump = false;
                CheckForLimitedTimeEvent();
            }

        }

        // Any stored "On", even one written earlier, creates the daily slot here.
        if (PlayerPrefs.GetString("DailySlot") == "On")
        {
            Debug.LogError("daily slot is on");
            AddDailySlot();
        }

        if (shouldJump)
        {
            Debug.LogError("in notice");
        }
    }

    #region 出击反馈
    private void ResponseEnterDungeons(object obj)
    {
        // The saved retry is cleared first, so only a new failure can store one.
        retryRequest = null;
        Conntecting.HiddenView();
        netCtrl.DeleteRespondEventMethod(ResponseEnterDungeons);
        BattleResponse mBattleResponse = obj as BattleResponse;
        ExceptionResponse eResponse = obj as ExceptionResponse;
        if (mBattleResponse != null && mBattleResponse.status != Response.ERROR)
        {
            TALVENODataManager.getInstance().curBattleResp = mBattleResponse;

            Destroy(cs_fightConfirm.gameObject);
            cs_fightConfirm = null;
            // On success the helper is consumed and the floor marked in progress (status 1).
            onApplicationLaunched.playerController.assistantCtrl.useAssistant(TALVENODataManager.getInstance().curFriendHelper);
            //将冒险置为进行中
            onApplicationLaunched.dungeonsController.updateStatus(TALVENODataManager.getInstance().mSubDungones.floorid, 1);

            // Quick clear skips the battle scene. It requests completion right away, shows an
            // effect prefab at x 100, and locks touch for 4.5 s.
            bool isYizhiTongguan = TALVENODataManager.getInstance().bYiZhiChan;
            if (isYizhiTongguan)
            {
                willCompleteDungeons(true);
                UnityEngine.Object pbObj = PrefabLoader.getCommonPrefab("Pack/LuoResources/YiZhiTongGuan_nl", LoadType.GAMEOBJECT);
                GameObject yizhiTongguanObj = Instantiate(pbObj) as GameObject;
                yizhiTongguanObj.transform.position = new Vector3(100, 0, 0);

                SQYUIController.CanTouch = false;
                SQYUIController.LockTouch = true;
                StartCoroutine(YizhiTongguanIE());
            }
            else // 否则跳转到战斗界面
            {
                // Battle path: menu textures are unloaded and memory released before the Game
                // scene loads.
                if (PrefbsController.pbCtroller != null)
                {
                    foreach (Texture2D t2d in PrefbsController.pbCtroller.lst_ToGameRelease)
                    {
                        if (t2d != null)
                        {
                            Resources.UnloadAsset(t2d);
                        }
                    }
                    PrefbsController.pbCtroller.lst_ToGameRelease.Clear();
                }

                Destroy(TALVENOScriptableObjectManager.sctabObjManagerInstance.gameObject);
                if (TALVENOHelpManager.self.needShowHelp())
                {
                    TALVENOHelpWoman.ReleaseHelpWoman();
                }
                /** 美术提供的特效 无法释放干净 需要手动删除一些不必要的内存  */
                SXImage.UnloadUnusedTexture2D();

                // mOldPlayerLevel is saved for the level-up checks in the AddAdventruer step of
                // OnBack. g_B_UseBall tells uiWillShowPart that the return comes from a dungeon,
                // not from PVP.
                TALVENODataManager.getInstance().mOldPlayerLevel = pCtrl.ur_level;

                Performance.getInstance().showCurrentStamp("Start to load level");
                BanBattle.g_B_UseBall = true;

                #region 监测等级奖励
                // The level-reward listener is detached before the scene load.
                NewLevelRewardManager.getInstance().isComing -= this.NewRewardIsComing;
                #endregion
                EmptyLoad.Load("Game");

                #region release part2，3 to Resources
                RemoveAssetIfSplit.rmSplit.releaseMemory("Menu2_");
                #endregion

                Resources.UnloadUnusedAssets();

                Performance.getInstance().showCurrentStamp("End to load level");

                System.GC.Collect();
            }

        }
        else
        {
            string[] strs = null;
            // A server error shows alert 12. A network exception stores the retry and shows alert
            // 13, whose OK resends it.
            if (mBattleResponse != null)
            {
                strs = TALVENO.YEStrings(mBattleResponse.errorCode, 1050).ToArray();
                TALVENOAlertView av = TALVENOAlertView.CreateAlertView(12, strs);
                av.myAlertViewBehaviour += AlertViewWithBehaviour;
                av.showView();
            }
            // 主要出现在 网络失败的逻辑中
            else if (eResponse != null)
            {
                retryRequest = eResponse.retryRequest;
                strs = TALVENO.YEStrings(eResponse.exception, 1050).ToArray();
                TALVENOAlertView av = TALVENOAlertView.CreateAlertView(13, strs);
                av.myAlertViewBehaviour += AlertViewWithBehaviour;
                av.showView();
            }
        }

    }

    IEnumerator YizhiTongguanIE()
    {
        // Touch stays locked for 4.5 s while the quick-clear effect plays.
        yield return new WaitForSeconds(4.5f);
        SQYUIController.LockTouch = false;
        SQYUIController.CanTouch = true;
    }

    private void ResponseAddFriend(object obj)
    {
        // The friend request result is not inspected; any answer continues via OnBack.
        netCtrl.DeleteRespondEventMethod(ResponseAddFriend);
        Conntecting.HiddenView();

        OnBack();
    }

    /// <summary>
    /// 引导战斗结束之后的逻辑
    /// </summary>
    /// <returns></returns>
    IEnumerator GuideFightWin()
    {
        // Runs 0.1 s after the result view appears. In guide steps HS_Part1Main2 and
        // HS_TryDungeons it shows the next message, and the state becomes HS_WillMerge or
        // HS_WillTalent.
        yield return new WaitForSeconds(0.1f);
        if (TALVENOHelpManager.self.helpIndex == TALVENO_HELP_STATE.HS_Part1Main2)
        {
            BanHelpTool.Instance.Destroy();
            TALVENOHelpWoman.self.message = StringsController.GetString(10007);
            TALVENOHelpWoman.self.myHelpDidHidden += helpDidHidden;
            TALVENOHelpWoman.self.showTextWithAnimation(true, 1.0f);
            TALVENOHelpManager.self.helpIndex = TALVENO_HELP_STATE.HS_WillMerge;
        }
        else if (TALVENOHelpManager.self.helpIndex == TALVENO_HELP_STATE.HS_TryDungeons)
        {
            TALVENOHelpManager.self.helpIndex = TALVENO_HELP_STATE.HS_WillTalent;
            BanHelpTool.Instance.Destroy();

            TALVENOHelpWoman.self.message = StringsController.GetString(10011);
            TALVENOHelpWoman.self.myHelpDidHidden += helpDidHidden;
            TALVENOHelpWoman.self.showTextWithAnimation(true, 1.0f);
        }
    }

    private void ResponseCompeleteDungeons(object obj)
    {
        netCtrl.DeleteRespondEventMethod(ResponseCompeleteDungeons);
        Conntecting.HiddenView();
        WinBattleReponse winBattleResponse = obj as WinBattleReponse;
        currentWinBR = winBattleResponse;
        retryRequest = null;
        // The first guided battle moves to HS_FightWin1 and shows message 10005; helpDidHidden
        // continues from there.
        if (TALVENOHelpManager.self.helpIndex == TALVENO_HELP_STATE.HS_HelperConfirm)
        {
            TALVENOHelpManager.self.helpIndex = TALVENO_HELP_STATE.HS_FightWin1;
            TALVENOHelpWoman.self.message = StringsController.GetString(10005);
            TALVENOHelpWoman.self.showTextWithAnimation(true, 1.5f);
            TALVENOHelpWoman.self.myHelpDidHidden += helpDidHidden;
        }


        if (TALVENOHelpManager.self.needShowHelp2())
        {
            // Floors 6002 and 6003 during the second guide set HS_CommonDungeons2. The
            // AddAdventruer step of OnBack ends that guide after floor 6003.
            if (TALVENODataManager.getInstance().mSubDungones.floorid == 6003 || TALVENODataManager.getInstance().mSubDungones.floorid == 6002)
            {
                TALVENOHelpManager.self.helpIndex = TALVENO_HELP_STATE.HS_CommonDungeons2;
            }
        }


        uiCtrl.Title_Cur2None();
        if (winBattleResponse != null && winBattleResponse.status != Response.ERROR)
        {
            WinBattle win = winBattleResponse.data[0];

            // The reward value from the result is copied to the player before the view reads
            // player data.
            onApplicationLaunched.playerController.trick_point = winBattleResponse.avgBead;
            mViewState = VIEWState.FightWin_State;

            // The result view is placed directly at the in position without a slide. The floor is
            // then marked cleared (status 2) and the battle count saved to file.
            if (cs_fightWin == null)
            {
                cs_fightWin = TALVENOFightWin.CreateFightWinView();
                cs_fightWin.transform.parent = this.transform;
            }
            uiCtrl.SetBottomActive(false);
            cs_fightWin.freshUIWithWinBattle(winBattleResponse);
            cs_fightWin.transform.localPosition = v3_InLocalPos;

            //将冒险置为已过关
            onApplicationLaunched.dungeonsController.updateStatus(TALVENODataManager.getInstance().mSubDungones.floorid, 2);

            ++onApplicationLaunched.playerController.prefs.battleCount;
            onApplicationLaunched.playerController.saveToFile();

            // 如果是测试冒险
            int cityid = TALVENODataManager.getInstance().mSubDungones.cityid;
            Dungeons dungeons = null;
            // Finishing a dungeon of type 911 sets hasTryToChanllenge.
            if (onApplicationLaunched.dungeonsController.DungeonsList.TryGetValue(cityid, out dungeons))
            {
                if (dungeons.type == 911)
                {
                    TemporyData.getInstance().hasTryToChanllenge = true;
                }
            }

            SQYUIPlayer.playerInstanse.freshPlayerInfo();
            StartCoroutine(GuideFightWin());
        }
        else
        {
            // A server error shows alert 11, which returns to the sub list. Otherwise obj is taken
            // as an exception, and alert 22 offers a retry of the saved request.
            string[] strs;
            if (winBattleResponse != null)
            {
                strs = new string[] { StringsController.GetString(winBattleResponse.errorCode), StringsController.GetString(1050) };
                TALVENOAlertView av = TALVENOAlertView.CreateAlertView(11, strs);
                av.myAlertViewBehaviour += AlertViewWithBehaviour;
                av.showView();
            }
            else
            {
                ExceptionResponse eResponse = obj as ExceptionResponse;
                retryRequest = eResponse.retryRequest;
                strs = new string[] { eResponse.exception, StringsController.GetString(1050) };
                TALVENOAlertView av = TALVENOAlertView.CreateAlertView(22, strs);
                av.myAlertViewBehaviour += AlertViewWithBehaviour;
                av.showView();
            }

        }
        uiCtrl.freshCurrentTitleWithHidde();
        // The quick-clear flag is reset for every outcome.
        TALVENODataManager.getInstance().bYiZhiChan = false;
    }
    #endregion

    private void ResponseHelpFriendList(object obj)
    {
        // Opens the helper list; the obj argument is not read. The list view is built once and
        // reloaded from adventureList each time.
        mViewState = VIEWState.ChoseHelper_State;

        if (mHelperListView == null)
        {
            mHelperListView = TALVENOHelperListView.CreateHelperListView();
            mHelperListView.mySelectHelper += OnClickChoseHelperWithPlayer;
            mHelperListView.myHoldHelper += OnHoldChoseHelperWihtPlayer;
        }
        mHelperListView.transform.parent = this.transform;
        mHelperListView.transform.localPosition = v3_OutLocalPos;
        mHelperListView.reloadHelperListViewWithPlayers(adventureList);

        uiCtrl.freshCurrentTitleWithHidde();
        uiCtrl.Title_Cur2Sub();

        // The sub list and, on the mission path, the mission view slide to the parking spot. The
        // helper list comes in 0.1 s later.
        if (mSubDgListView != null)
        {
            uiCtrl.ObjectEase(mSubDgListView.gameObject, base.transform.position + v3_OutLocalPos);
        }

        if (View2View == 1)
        {
            uiCtrl.ObjectEase(mMissionView.gameObject, base.transform.position + v3_OutLocalPos);
        }

        uiCtrl.ObjectEaseDelay(mHelperListView.gameObject, base.transform.position + v3_InLocalPos, 0.1f);
    }


    #region 新手引导

    public void startXQHelp(int index)
    {
        // Guide steps for the talent flow: 0 starts it, 1 ends it only from
        // HS_Talent_TalentConfirm, 2 ends it, and 3 moves to the egg step. Each shows a message
        // and waits for helpDidHidden.
        if (index == 0)//点击3目录    选择新天赋系统
        {
            TALVENOHelpManager.self.helpIndex = TALVENO_HELP_STATE.HS_Talent_Start;
            TALVENOHelpWoman.self.message = StringsController.GetString(11001);
            TALVENOHelpWoman.self.showTextWithAnimation(true, 1.5f);
            TALVENOHelpWoman.self.myHelpDidHidden += helpDidHidden;
        }
        if (index == 1 && TALVENOHelpManager.self.helpIndex == TALVENO_HELP_STATE.HS_Talent_TalentConfirm)    //选天赋
        {
            TALVENOHelpManager.self.helpIndex = TALVENO_HELP_STATE.HS_Talent_End;
            TALVENOHelpWoman.self.message = StringsController.GetString(11002);
            TALVENOHelpWoman.self.showTextWithAnimation(true, 1.5f);
            TALVENOHelpWoman.self.myHelpDidHidden += helpDidHidden;
        }
        if (index == 2)//点击性格
        {
            TALVENOHelpManager.self.helpIndex = TALVENO_HELP_STATE.HS_Talent_End;
            TALVENOHelpWoman.self.message = StringsController.GetString(11002);
            TALVENOHelpWoman.self.showTextWithAnimation(true, 1.5f);
            TALVENOHelpWoman.self.myHelpDidHidden += helpDidHidden;
        }
        if (index == 3) //确定选择性格    （首页跳转）
        {
            TALVENOHelpManager.self.helpIndex = TALVENO_HELP_STATE.HS_GetEgg_Start;
            TALVENOHelpWoman.self.message = StringsController.GetString(11003);
            TALVENOHelpWoman.self.showTextWithAnimation(true, 1.5f);
            TALVENOHelpWoman.self.myHelpDidHidden += helpDidHidden;
        }
    }

    #endregion
    #region 冒险界面
    private void createDungeonsUI()
    {
        // The static timed flag is cleared first, so the sub list and ranking treat the next
        // dungeon as normal.
        bTimeDungeons = false;
        if (mDgListView == null)
        {
            mDgListView = TALVENODungeonsListView.CreateDungeonsListView();
            mDgListView.transform.parent = this.transform;
            mDgListView.transform.localPosition = v3_OutLocalPos;

            mDgListView.myOnSelectACellWithDungeons += OnClickDungeons1Index;
        }

        mDgListView.reloadDungeonsListView();
    }

    private void createTimeDungeonsUI()
    {
        // The static timed flag is set first, so the sub list and ranking treat the next dungeon
        // as timed.
        bTimeDungeons = true;
        if (mTDgListView == null)
        {
            mTDgListView = TALVENODungeonsTimeListView.CreateTimeDungeonsListView();
            mTDgListView.transform.parent = this.transform;
            mTDgListView.transform.localPosition = v3_OutLocalPos;

            mTDgListView.myOnSelectACellWithDungeons += OnClickDungeons1Index;
        }
        mTDgListView.reloadDungeonsListView();
    }

    private void createTJPDungeonsUI()
    {
        // The TJP and YXP lists leave bTimeDungeons as it was.
        if (mTJPListView == null)
        {
            mTJPListView = TALVENOAdventureTJPView.CreateTJPDungeonsListView();
            mTJPListView.transform.parent = this.transform;
            mTJPListView.transform.localPosition = v3_OutLocalPos;

            mTJPListView.myOnSelectACellWithDungeons += OnClickDungeons1Index;
        }
        mTJPListView.reloadTJPDungeonsListView();
    }

    private void createYXPDungeonsUI()
    {
        if (mYXPListView == null)
        {
            mYXPListView = TALVENOAdventureYXPView.CreateYXPDungeonsListView();
            mYXPListView.transform.parent = this.transform;
            mYXPListView.transform.localPosition = v3_OutLocalPos;

            mYXPListView.myOnSelectACellWithDungeons += OnClickDungeons1Index;
        }
        mYXPListView.reloadYXPDungeonsListView();
    }
    #endregion

    // @param yizhi 是否为一键通关
    private void willCompleteDungeons(bool yizhi)
    {
        // Sends the completion request. The three guide steps build the request but answer it with
        // a scripted championsReward response passed straight to the handler. Quick clear uses
        // RequestQuickWin.
        Player helper = TALVENODataManager.getInstance().curFriendHelper;
        SubDungeons sub = TALVENODataManager.getInstance().mSubDungones;
        netCtrl.RegisterRespondMethod(ResponseCompeleteDungeons);
        if (TALVENOHelpManager.self.helpIndex == TALVENO_HELP_STATE.HS_HelperConfirm)
        {
            Request request = netCtrl.getRequestCompeleteDungones(sub, helper.id, helper.isFriend, onApplicationLaunched.playerController.prefs.adventureType);
            ResponseCompeleteDungeons(UserGuide.getInstance().championsReward(1, request));
        }
        else if (TALVENOHelpManager.self.helpIndex == TALVENO_HELP_STATE.HS_Part1Main2)
        {
            Request request = netCtrl.getRequestCompeleteDungones(sub, helper.id, helper.isFriend, onApplicationLaunched.playerController.prefs.adventureType);
            ResponseCompeleteDungeons(UserGuide.getInstance().championsReward(2, request));
        }
        else if (TALVENOHelpManager.self.helpIndex == TALVENO_HELP_STATE.HS_TryDungeons)
        {
            Request request = netCtrl.getRequestCompeleteDungones(sub, helper.id, helper.isFriend, onApplicationLaunched.playerController.prefs.adventureType);
            ResponseCompeleteDungeons(UserGuide.getInstance().championsReward(3, request));
        }
        else
        {
            if (yizhi)
            {
                netCtrl.RequestQuickWin(sub, helper.id, helper.isFriend);
            }
            else
            {
                // In normal play the saved adventure type is sent with 2 mapped to 0; for example,
                // 3 stays 3 and 2 becomes 0.
                int adventure = onApplicationLaunched.playerController.prefs.adventureType;
                if (adventure == 2)
                {
                    adventure = 0; // 普通副本
                }

                netCtrl.RequestCompeleteDungones(sub, helper.id, helper.isFriend, adventure);
            }
            Conntecting.ShowView(2036);
        }
    }
    /// <summary>
    /// 头部点击排行
    /// </summary>
    public override void OnBtnRank()
    {
        // In the ranking state, the list is rebuilt with the switch flag true. Recruit and PVP
        // pass the tap to their own views.
        if (mViewState == VIEWState.Adventure)
        {
            m_AdventureInfo.CreateAdventrue(curDungeons.cityid, this.gameObject, bTimeDungeons, true);
            EaseEffect(m_AdventureInfo.GetScrollList().transform.parent.gameObject, null);
            uiCtrl.Title_Cur2Sub();
            uiCtrl.freshCurrentTitleWithHidde();
        }
        else if (mViewState == VIEWState.Recruit && mRecruitSystem != null)
        {
            mRecruitSystem.onClickTitle();
            uiCtrl.Title_Cur2Sub();
            uiCtrl.freshCurrentTitleWithHidde();
        }
        else if (mViewState == VIEWState.PVPMain_State)
        {
            if (mPVPSystem != null)
            {
                mPVPSystem.onClickTitle();
            }
        }

    }

    /// <summary>
    /// 切换冒险类型
    /// </summary>
    public override void OnBtnAdventure()
    {
        // Cycles normal → TJP → YXP → normal, setting AdventureType to 2, 3 and 0. In any other
        // state only the adventure button and the title refresh.
        if (mViewState == VIEWState.Dungeons_State)
        {
            GooglePlusAccountManager.doSendZenrerixEvent(GooglePlusAccountManager.ZENRERIX_EVENTS.DT_TAP_DUNGEON, null, null);
            Adjust.trackEvent("5iwiz1");

            mViewState = VIEWState.TJPAdventure_State;
            createTJPDungeonsUI();
            EaseEffect(mTJPListView.gameObject, mDgListView.gameObject);
            uiCtrl.AdventureType = 2;
        }
        else if (mViewState == VIEWState.YXPAdventure_State)
        {
            mViewState = VIEWState.Dungeons_State;
            createDungeonsUI();
            EaseEffect(mDgListView.gameObject, mYXPListView.gameObject);
            uiCtrl.haveNewAdventure(false);
            uiCtrl.AdventureType = 0;
        }
        else if (mViewState == VIEWState.TJPAdventure_State)
        {
            mViewState = VIEWState.YXPAdventure_State;
            createYXPDungeonsUI();
            EaseEffect(mYXPListView.gameObject, mTJPListView.gameObject);
            uiCtrl.AdventureType = 3;
        }
        uiCtrl.showAdventure(true);
        uiCtrl.Title_Cur2Sub();
        uiCtrl.freshCurrentTitleWithHidde();
    }

    public override string getRankTitle()
    {
        // Rank button label for the current state; "error" when no branch applies.
        if (mViewState == VIEWState.Adventure)
        {
            return StringsController.GetString(2065);
        }
        if (mViewState == VIEWState.Recruit && mRecruitSystem != null)
        {
            return mRecruitSystem.getTitleBtnName();
        }
        if (mViewState == VIEWState.PVPMain_State && mPVPSystem != null)
        {
            return mPVPSystem.getTitleBtnName();
        }

        return "error";
    }

    public override string getTitle()
    {
        // Hides the rank button first; the Adventure and Recruit branches turn it back on. The
        // fallback for states without a title is "part1Error!".
        uiCtrl.showRankButton(false);
        if (mViewState == VIEWState.SubDungeons_State)
        {
            if (curDungeons != null)
            {
                return curDungeons.cityname;
            }
            else
            {
                return "Error:curDungeons is null";
            }
        }
        else if (mViewState == VIEWState.Dungeons_State)
        {
            return StringsController.GetString(1232);
        }
        else if (mViewState == VIEWState.TJPAdventure_State)
        {
            return StringsController.GetString(1233);
        }
        else if (mViewState == VIEWState.YXPAdventure_State)
        {
            return StringsController.GetString(1301);
        }
        else if (mViewState == VIEWState.Adventure)
        {
            if (m_AdventureInfo.GetList().Count > 1)
            {
                uiCtrl.showRankButton(true);
            }
            // The ranking title comes from part 6's boss list for normal dungeons and its common
            // list for timed ones, indexed by AdventureInfo.
            if (bTimeDungeons == false)
            {
                int tempId = m_AdventureInfo.GetBossIndex();
                return TALVENOPart6Controller.getInstance().AdventureBossList[tempId].floorName;
            }
            else
            {
                int tempId = m_AdventureInfo.GetCommonIndex();
                return TALVENOPart6Controller.getInstance().AdventureCommonList[tempId].floorName;
            }
        }
        else if (mViewState == VIEWState.ChoseHelper_State)
        {
            return StringsController.GetString(1033);
        }
        else if (mViewState == VIEWState.FightConfirm_State)
        {
            return StringsController.GetString(1034);
        }
        else if (mViewState == VIEWState.FightWin_State)
        {
            return StringsController.GetString(1035);
        }
        else if (mViewState == VIEWState.TimeDungeons_State)
        {
            return StringsController.GetString(1119);
        }
        else if (mViewState == VIEWState.NoticeView_State)
        {
            return string.Empty;
        }
        else if (mViewState == VIEWState.HelpMsgView_State)
        {
            return string.Empty;
        }
        else if (mViewState == VIEWState.RewardView_State)
        {
            return StringsController.GetString(1036);
        }
        else if (mViewState == VIEWState.MainView_State)
        {
            return string.Empty;
        }

        else if (mViewState == VIEWState.PVPMain_State)
        {
            if (mPVPSystem != null)
            {
                return mPVPSystem.getTitleName();
            }
        }
        else if (mViewState == VIEWState.LookPetInfo)
        {
            return curHelperPet.name;
        }
        else if (mViewState == VIEWState.PetIllustrations)
        {
            return StringsController.GetString(1211);
        }
        else if (mViewState == VIEWState.PetDataInfo)
        {
            return currentPetData.name;
        }
        else if (mViewState == VIEWState.MissionView)
        {
            return StringsController.GetString(1223);
        }
        else if (mViewState == VIEWState.MissionInfo)
        {
            return StringsController.GetString(2061);
        }
        else if (mViewState == VIEWState.NOTICE)
        {
            return StringsController.GetString(2200);
        }
        else if (mViewState == VIEWState.MissionSecret)
        {
            return StringsController.GetString(2060);
        }
        else if (mViewState == VIEWState.RaidersView)
        {
            return StringsController.GetString(1234);
        }
        else if (mViewState == VIEWState.RaidersItem1 || mViewState == VIEWState.RaidersItem2)
        {
            return mRaiders.King_Title;
        }
        else if (mViewState == VIEWState.GRStrongItem)
        {
            return mStrongItemView.TitleName();
        }
        else if (mViewState == VIEWState.Excess)
        {
            return mExcessManager.getTitleName();
        }
        else if (mViewState == VIEWState.Recruit)
        {
            uiCtrl.showRankButton(true);
            uiCtrl.freshCurrentSubTitleRank();
            if (mRecruitSystem != null)
            {
                return mRecruitSystem.getTitleName();
            }

        }
        else if (mViewState == VIEWState.DayMission)
        {
            if (mDayMissionManager != null)
            {
                return mDayMissionManager.getTitleName();
            }
        }
        else if (mViewState == VIEWState.Ranking)
        {
            if (mRankManager != null)
            {
                return mRankManager.getTitleName();
            }
        }
        else if (mViewState == VIEWState.UserRaiders)
        {
            if (mUserRaiders != null)
            {
                return mUserRaiders.getTitleName();
            }
        }
        else if (mViewState == VIEWState.KAKAO)
        {
            return StringsController.GetString(1328);
        }
        else if (mViewState == VIEWState.KAKAO_Accept)
        {
            return StringsController.GetString(1329);
        }
        else if (mViewState == VIEWState.NEW_LV_Reward)
        {
            return StringsController.GetString(193);
        }
        return "part1Error!";

    }

    private IEnumerator DestroyFightWin()
    {
        // Waits one second, longer than the 0.4 s slide, before destroying the result view.
        yield return new WaitForSeconds(1.0f);
        if (cs_fightWin != null)
        {
            Destroy(this.cs_fightWin.gameObject);
            cs_fightWin = null;
        }
    }

    private IEnumerator DeleteFiniteTime(float time)
    {
        yield return new WaitForSeconds(time);
    }

    public override int OnBack()
    {
        // Reverses one step for the current state and always returns 0. Some states change
        // mViewState and call OnBack again to run another branch. From the sub list it returns to
        // the first-level list for uiCtrl.AdventureType, rebuilding it if uiDidHiddenPart removed
        // it.
        if (mViewState == VIEWState.SubDungeons_State)
        {
            if (uiCtrl.AdventureType == 0) // 普通副本
            {
                if (mDgListView == null)
                {
                    createDungeonsUI();
                }

                mViewState = VIEWState.Dungeons_State;
                EaseEffect(mDgListView.gameObject, mSubDgListView == null ? null : mSubDgListView.gameObject);
                uiCtrl.showAdventure(TALVENOConst.BShowTJP);
            }
            else if (uiCtrl.AdventureType == 1) // 时限副本
            {
                if (mTDgListView == null)
                {
                    createTimeDungeonsUI();
                }

                mViewState = VIEWState.TimeDungeons_State;
                EaseEffect(mTDgListView.gameObject, mSubDgListView == null ? null : mSubDgListView.gameObject);
                uiCtrl.showAdventure(false);
            }
            else if (uiCtrl.AdventureType == 2) // 修练坪
            {
                if (mTJPListView == null)
                {
                    createTJPDungeonsUI();
                }

                mViewState = VIEWState.TJPAdventure_State;
                EaseEffect(mTJPListView.gameObject, mSubDgListView == null ? null : mSubDgListView.gameObject);
                uiCtrl.showAdventure(true);
            }
            else if (uiCtrl.AdventureType == 3) // 英雄坪
            {
                if (mYXPListView == null)
                {
                    createYXPDungeonsUI();
                }

                mViewState = VIEWState.YXPAdventure_State;
                EaseEffect(mYXPListView.gameObject, mSubDgListView == null ? null : mSubDgListView.gameObject);
                uiCtrl.showAdventure(true);
            }
            uiCtrl.Title_Cur2Sub();
            uiCtrl.showRankButton(false);
        }
        else if (mViewState == VIEWState.Adventure)
        {
            // From the ranking list, back to the sub list.
            mViewState = VIEWState.SubDungeons_State;
            EaseEffect(mSubDgListView.gameObject, m_AdventureInfo.GetScrollList().transform.parent.gameObject);
            uiCtrl.Title_Cur2Sub();
        }
        else if (mViewState == VIEWState.ChoseHelper_State)
        {
            // From the helper list: to the mission view when it was reached from there, otherwise
            // to the sub list.
            if (View2View == 1)
            { // 如果直接从任务界面跳转到助战界面.
                View2View = 0;
                mViewState = VIEWState.MissionView;
                EaseEffect(mMissionView.gameObject, mHelperListView.gameObject);
                uiCtrl.Title_Cur2Sub();
            }
            else
            {
                mViewState = VIEWState.SubDungeons_State;
                EaseEffect(mSubDgListView.gameObject, mHelperListView.gameObject);
                uiCtrl.Title_Cur2Sub();
            }
        }
        else if (mViewState == VIEWState.FightConfirm_State)
        {
            // From the confirmation: to the mission view on the mission path, otherwise to the sub
            // list, sliding it in directly when the confirmation is already gone.
            mViewState = VIEWState.SubDungeons_State;
            if (View2View == 1)
            {
                View2View = 0;
                mViewState = VIEWState.MissionView;
                EaseEffect(mMissionView.gameObject, cs_fightConfirm.gameObject);
                GooglePlusAccountManager.doSendZenrerixEvent(GooglePlusAccountManager.ZENRERIX_EVENTS.DT_SELECT_ALLY, null, null);
                Adjust.trackEvent("8bscxi");
            }
            else
            {
                if (cs_fightConfirm != null)
                {
                    EaseEffect(this.mSubDgListView.gameObject, cs_fightConfirm.gameObject);
                }
                else
                {
                    uiCtrl.ObjectEase(this.mSubDgListView.gameObject, base.transform.position + v3_InLocalPos);
                }

            }
            uiCtrl.Title_Cur2Sub();
            uiCtrl.SetBottomActive(true);
        }
        else if (mViewState == VIEWState.FightWin_State)
        {
            // The shown reward model is removed, then the AddAdventruer step runs through a second
            // OnBack in the guide, or when the helper's isFriend is not 2.
            ShowOne.DeleteShowPet(ShowOne.SHOW_TYPE.LOTTERY);
            mViewState = VIEWState.AddAdventruer;

            // In the guide, after the AddAdventruer step has run, the button help for the current
            // guide state is shown.
            if (TALVENOHelpManager.self.needShowHelp()) // 判断帮助
            {
                OnBack();

                if (TALVENOHelpManager.self.helpIndex == TALVENO_HELP_STATE.HS_FightWin2)
                {
                    TALVENOHelpManager.self.helpIndex = TALVENO_HELP_STATE.HS_WillToPart2;
                    uiCtrl.showButtonHelp(1);
                }
                else if (TALVENOHelpManager.self.helpIndex == TALVENO_HELP_STATE.HS_WillMerge)
                {
                    uiCtrl.showButtonHelp(1);
                }
                else if (TALVENOHelpManager.self.helpIndex == TALVENO_HELP_STATE.HS_Talent_Start)
                {
                    uiCtrl.showXQButtonHelp();

                }
            }
            else
            {
                // For isFriend 2, the result slides out and the add-friend alert (tag 15) appears.
                // Both its OK, after the request, and its cancel call OnBack again.
                if (TALVENODataManager.getInstance().curFriendHelper.isFriend != 2)
                {
                    OnBack(); // 非当前用户 不能添加团员
                }
                else
                {
                    if (cs_fightWin != null)
                    {
                        EaseEffect(null, cs_fightWin.gameObject);

                        TALVENOAddFriendView af = TALVENOAddFriendView.CreateFriendView();
                        af.myAlertViewBehaviour += AlertViewWithBehaviour;
                        af.alertTag = 15;
                        af.UpdataUIWithPlayer(TALVENODataManager.getInstance().curFriendHelper);
                        af.showView();

                        uiCtrl.Title_Cur2None();
                    }
                }
            }
        }
        else if (mViewState == VIEWState.RewardView_State)
        {
            // Leaves the reward view only if the view's own OnBack agrees.
            if (mRewardView.OnBack() == true)
            {
                mViewState = VIEWState.MainView_State;
                uiCtrl.Title_Cur2None();
                EaseEffect(csMainView.gameObject, mRewardView.gameObject);

                csMainView.didShowView();
                csMainView.updateDailyRewardCount();
            }

        }
        else if (mViewState == VIEWState.Dungeons_State)
        {

            // Leaving a first-level list returns to the main view and hides the adventure button.
            GooglePlusAccountManager.doSendZenrerixEvent(GooglePlusAccountManager.ZENRERIX_EVENTS.DT_TAP_DUNGEON, null, null);
            Adjust.trackEvent("5iwiz1");

            mViewState = VIEWState.MainView_State;
            uiCtrl.Title_Cur2None();
            uiCtrl.showAdventure(false);
            EaseEffect(csMainView.gameObject, mDgListView.gameObject);
            csMainView.didShowView();
        }
        else if (mViewState == VIEWState.TimeDungeons_State)
        {
            mViewState = VIEWState.MainView_State;
            uiCtrl.Title_Cur2None();
            uiCtrl.showAdventure(false);
            EaseEffect(csMainView.gameObject, mTDgListView.gameObject);
            csMainView.didShowView();
            GooglePlusAccountManager.doSendZenrerixEvent(GooglePlusAccountManager.ZENRERIX_EVENTS.DT_TAP_LIMITED_TIME_DUNGEON, null, null);
            Adjust.trackEvent("8boehc");
        }
        else if (mViewState == VIEWState.TJPAdventure_State)
        {
            mViewState = VIEWState.MainView_State;
            uiCtrl.Title_Cur2None();
            uiCtrl.showAdventure(false);
            EaseEffect(csMainView.gameObject, mTJPListView.gameObject);
            csMainView.didShowView();
        }
        else if (mViewState == VIEWState.YXPAdventure_State)
        {
            mViewState = VIEWState.MainView_State;
            uiCtrl.Title_Cur2None();
            uiCtrl.showAdventure(false);
            EaseEffect(csMainView.gameObject, mYXPListView.gameObject);
            csMainView.didShowView();
        }
        else if (mViewState == VIEWState.AddAdventruer)
        {
            // After a battle result, the level and guide checks below decide where to go next.
            mViewState = VIEWState.SubDungeons_State;
            {

                // Crossing level 10 (old below 10, new 10 or more) sends the reward list request
                // and opens the recruit view instead of the sub list.
                if (TALVENODataManager.getInstance().mOldPlayerLevel < 10 && pCtrl.ur_level >= 10)
                {
                    onApplicationLaunched.networkEngine.httpEngine.sendHttpRequest(RequestFactory.instanceHttpRequest(RequestType.GET_REWARD_LIST, new CommonParam(onApplicationLaunched.playerController.ur_id)));
                    if (mRecruitSystem == null)
                    {
                        mRecruitSystem = RecruitSystem.CreateRecruitSystem();
                        mRecruitSystem.transform.parent = transform;
                        mRecruitSystem.transform.localPosition = v3_OutLocalPos;
                    }
                    EaseEffect(mRecruitSystem.gameObject, cs_fightWin.gameObject);
                    mRecruitSystem.SetVisible(true);
                    uiCtrl.SetTopInfoActive(false);
                    uiCtrl.Title_Position(1);
                    mViewState = VIEWState.Recruit;
                    uiCtrl.SetBackgroundActive(true, 0.3f);
                    uiCtrl.showRankButton(true);
                    uiCtrl.Title_Cur2Sub();
                    uiCtrl.freshCurrentTitleWithHidde();
                    uiCtrl.freshCurrentSubTitleRank();
                }
                else
                {
                    // Otherwise it returns to the sub list of the dungeon just played, found by
                    // cityid. If that dungeon is not in the current list, it falls back through
                    // the SubDungeons_State branch to the first-level list.
                    curDungeonsUI = getDungoneUI(TALVENODataManager.getInstance().mDungones);
                    if (curDungeonsUI != null)
                    {
                        OnClickDungeons1Index(curDungeonsUI);
                        EaseEffect(mSubDgListView.gameObject, cs_fightWin == null ? null : cs_fightWin.gameObject);
                    }
                    else
                    {
                        mViewState = VIEWState.SubDungeons_State;
                        OnBack();
                    }

                    // Closes the second guide once floor 6003 has been cleared.
                    if (TALVENOHelpManager.self.helpIndex == TALVENO_HELP_STATE.HS_CommonDungeons2 && TALVENODataManager.getInstance().mSubDungones.floorid == 6003)
                    {
                        TALVENOHelpManager.self.helpIndex = TALVENO_HELP_STATE.H2S_STATE_END;
                    }

                    #region 限时供热兑换活动
                    // The sale popup shows only after a successful result while OnSale shows, and
                    // only the first time, since showTimes goes from 0 to 1 on that check.
                    if (null != currentWinBR && currentWinBR.status != Response.ERROR && OnSale.getInstance().show)
                    {
                        if (OnSale.getInstance().showTimes++ == 0)
                        {
                            MessageBuy.CreateMessageBuy();
                        }
                    }

                    #endregion

                    // A level-up to a multiple of ten shows a message: old 19 → new 20 triggers,
                    // old 20 → 30 does not, because the old level is already a multiple. From
                    // level 400 on, message 10017 replaces 10016, and the reward list is
                    // requested.
                    if (TALVENODataManager.getInstance().mOldPlayerLevel % 10 > 0 && pCtrl.ur_level % 10 == 0)
                    {
                        int messageId = 10016;
                        if (pCtrl.ur_level >= 400)
                        {
                            messageId = 10017;
                        }
                        TALVENOHelpWoman.self.message = StringsController.GetString(messageId);
                        TALVENOHelpWoman.self.showTextWithAnimation(true, 1.5f);
                        TALVENOHelpWoman.self.myHelpDidHidden += helpDidHidden;
                        onApplicationLaunched.networkEngine.httpEngine.sendHttpRequest(RequestFactory.instanceHttpRequest(RequestType.GET_REWARD_LIST, new CommonParam(onApplicationLaunched.playerController.ur_id)));
                    }

                }

            }
            // The result view is destroyed one second later, after the slide has ended.
            StartCoroutine(DestroyFightWin());
            uiCtrl.SetBottomActive(true);
            uiCtrl.showRankButton(false);
        }
        else if (mViewState == VIEWState.LookPetInfo)
        {
            // Back from pet details to the helper list; the model is deleted and the bars hidden
            // on entry come back.
            mViewState = VIEWState.ChoseHelper_State;
            EaseEffect(mHelperListView.gameObject, mPetInfoView.gameObject);
            ShowOne.soInstance.DeleteShowOne();

            uiCtrl.SetTopInfoActive(true);
            uiCtrl.SetBottomActive(true);
            uiCtrl.SetBackgroundActive(true, 0.3f);
            uiCtrl.bCanClickButtons = true;
            uiCtrl.Title_Cur2Sub();
        }
        else if (mViewState == VIEWState.PetIllustrations)
        {
            mViewState = VIEWState.MainView_State;
            EaseEffect(csMainView.gameObject, petIllustrations.gameObject);
            csMainView.didShowView();

            if (dailySlot)
            {
                dailySlot.SetActive(true);
            }

            uiCtrl.SetBackgroundActive(false, 0.3f);
            uiCtrl.Title_Cur2None();
        }
        else if (mViewState == VIEWState.PetDataInfo)
        {
            mViewState = VIEWState.PetIllustrations;
            EaseEffect(petIllustrations.gameObject, qgPetInformation.gameObject);
            ShowOne.DeleteShowPet(ShowOne.SHOW_TYPE.SHOW_ONE);

            uiCtrl.SetBottomActive(true);
            uiCtrl.SetBackgroundActive(true, 0.3f);
            uiCtrl.bCanClickButtons = true;
            uiCtrl.Title_Cur2Sub();
        }
        else if (mViewState == VIEWState.MissionInfo)
        {
            mViewState = VIEWState.MainView_State;
            EaseEffect(csMainView.gameObject, m_Mission.GetObj());
            csMainView.didShowView();
            uiCtrl.SetBackgroundActive(false, 0.3f);
            uiCtrl.Title_Cur2None();
        }
        else if (mViewState == VIEWState.NOTICE)
        {
            mViewState = VIEWState.MainView_State;
            // The notice view and the main view are moved without a slide.
            mBulletinJump.transform.localPosition = v3_OutLocalPos;
            csMainView.transform.localPosition = v3_InLocalPos;
            csMainView.didShowView();
            uiCtrl.SetBackgroundActive(false, 0.3f);
            uiCtrl.Title_Cur2None();
        }
        else if (mViewState == VIEWState.MissionView)
        {
            // Back from the detail lists to the mission menu.
            mViewState = VIEWState.MissionInfo;
            EaseEffect(m_Mission.GetObj(), mMissionView.gameObject);
            csMainView.didShowView();
            uiCtrl.SetBackgroundActive(true, 0.3f);
            uiCtrl.Title_Cur2Sub();
            GooglePlusAccountManager.doSendZenrerixEvent(GooglePlusAccountManager.ZENRERIX_EVENTS.DT_TAP_DAILY_TASK_GOALS, null, null);
            Adjust.trackEvent("9xmv3j");
        }
        else if (mViewState == VIEWState.MissionSecret)
        {
            mViewState = VIEWState.MissionInfo;
            EaseEffect(m_Mission.GetObj(), m_SecretMission.gameObject);
            csMainView.didShowView();
            uiCtrl.SetBackgroundActive(true, 0.3f);
            uiCtrl.Title_Cur2Sub();
            GooglePlusAccountManager.doSendZenrerixEvent(GooglePlusAccountManager.ZENRERIX_EVENTS.DT_TAP_MYSTERY_TASK_GOALS, null, null);
            Adjust.trackEvent("ah5xhw");
        }
        else if (mViewState == VIEWState.RaidersView)
        {
            mViewState = VIEWState.MainView_State;
            EaseEffect(csMainView.gameObject, mGRView.gameObject);
            uiCtrl.Title_Position(0);
            csMainView.didShowView();
            uiCtrl.SetBackgroundActive(false, 0.3f);
            uiCtrl.Title_Cur2None();
            uiCtrl.SetTopInfoActive(true);
        }
        else if (mViewState == VIEWState.RaidersItem1)
        {
            mViewState = VIEWState.RaidersView;
            EaseEffect(mGRView.gameObject, mGRmvDesView.gameObject);
            uiCtrl.Title_Cur2Sub();
        }
        else if (mViewState == VIEWState.RaidersItem2)
        {
            mViewState = VIEWState.RaidersView;
            EaseEffect(mGRView.gameObject, mGRHowStrongView.gameObject);
            uiCtrl.Title_Cur2Sub();
        }
        else if (mViewState == VIEWState.GRStrongItem)
        {
            mViewState = VIEWState.RaidersItem2;
            EaseEffect(mGRHowStrongView.gameObject, mStrongItemView.gameObject);
            uiCtrl.Title_Cur2Sub();
        }
        else if (mViewState == VIEWState.Excess)
        {
            mViewState = VIEWState.MainView_State;
            EaseEffect(csMainView.gameObject, mExcessManager.gameObject);
            uiCtrl.Title_Position(0);
            csMainView.didShowView();
            mExcessManager.SetVisible(false);
            uiCtrl.SetBackgroundActive(false, 0.3f);
            uiCtrl.Title_Cur2None();
            uiCtrl.SetTopInfoActive(true);
        }
        else if (mViewState == VIEWState.Recruit)
        {
            // Recruit, ranking, PVP and challenge-team screens leave only when the view's own
            // onBack returns true.
            if (mRecruitSystem != null && mRecruitSystem.onBack())
            {
                mViewState = VIEWState.MainView_State;
                EaseEffect(csMainView.gameObject, mRecruitSystem.gameObject);
                uiCtrl.Title_Position(0);
                csMainView.didShowView();
                mRecruitSystem.SetVisible(false);
                uiCtrl.SetBackgroundActive(false, 0.3f);
                uiCtrl.Title_Cur2None();
                uiCtrl.showRankButton(false);
                uiCtrl.SetTopInfoActive(true);
            }

        }
        else if (mViewState == VIEWState.DayMission)
        {
            // Day missions leave whenever the manager exists; the view is not asked first.
            if (mDayMissionManager != null)
            {
                mViewState = VIEWState.MainView_State;
                EaseEffect(csMainView.gameObject, mDayMissionManager.gameObject);
                uiCtrl.Title_Position(0);
                csMainView.didShowView();
                uiCtrl.SetBackgroundActive(false, 0.3f);
                uiCtrl.Title_Cur2None();
                uiCtrl.showRankButton(false);
            }
        }
        else if (mViewState == VIEWState.Ranking)
        {
            if (mRankManager != null && mRankManager.onBack())
            {
                mViewState = VIEWState.MainView_State;
                EaseEffect(csMainView.gameObject, mRankManager.gameObject);
                uiCtrl.Title_Position(0);
                csMainView.didShowView();

                if (dailySlot)
                {
                    dailySlot.SetActive(true);
                }

                uiCtrl.SetBackgroundActive(false, 0.3f);
                uiCtrl.showRankButton(false);
                uiCtrl.SetTopInfoActive(true);
            }
        }
        else if (mViewState == VIEWState.PetInformation)
        {
            // Back from pet information returns to the fight result and parks the info view.
            mViewState = VIEWState.FightWin_State;
            if (cs_fightWin != null)
                cs_fightWin.OnBtnBack();

            mPetInfoView.transform.localPosition = v3_OutLocalPos;
        }
        else if (mViewState == VIEWState.UserRaiders)
        {
            if (mUserRaiders != null && mUserRaiders.onBack())
            {
                mViewState = VIEWState.SubDungeons_State;
                EaseEffect(mSubDgListView.gameObject, mUserRaiders.gameObject);
            }
        }
        else if (mViewState == VIEWState.KAKAO)
        {
            if (mKKFriendListView != null)
            {
                mViewState = VIEWState.MainView_State;
                EaseEffect(csMainView.gameObject, mKKFriendListView.gameObject);
                uiCtrl.Title_Position(0);
                csMainView.didShowView();
                uiCtrl.SetBackgroundActive(false, 0.3f);
                uiCtrl.showRankButton(false);
                uiCtrl.SetTopInfoActive(true);
            }
        }
        else if (mViewState == VIEWState.KAKAO_Accept)
        {
            // Back from gift accept to the friend list.
            mViewState = VIEWState.KAKAO;
            EaseEffect(mKKFriendListView.gameObject, mKKAcceptGiftView.gameObject);

            uiCtrl.Title_Cur2Sub();
            uiCtrl.freshCurrentTitleWithHidde();
        }
        else if (mViewState == VIEWState.PVPMain_State)
        {
            if (mPVPSystem != null && mPVPSystem.onBack())
            {
                mViewState = VIEWState.MainView_State;
                EaseEffect(csMainView.gameObject, mPVPSystem.gameObject);
                uiCtrl.Title_Position(0);
                csMainView.didShowView();
                uiCtrl.Title_Cur2None();
                uiCtrl.SetBackgroundActive(false, 0.3f);
                uiCtrl.showRankButton(false);
                uiCtrl.SetTopInfoActive(true);
            }
        }
        else if (mViewState == VIEWState.NEW_LV_Reward)
        {
            // The level-reward screen restores the top info and bottom bar it hid.
            if (mLRUIManager != null)
            {
                mViewState = VIEWState.MainView_State;
                EaseEffect(csMainView.gameObject, mLRUIManager.gameObject);
                uiCtrl.Title_Position(0);
                csMainView.didShowView();
                uiCtrl.Title_Cur2None();
                uiCtrl.SetBackgroundActive(false, 0.3f);
                uiCtrl.showRankButton(false);
                uiCtrl.SetTopInfoActive(true);
                uiCtrl.SetBottomActive(true);
            }
        }
        uiCtrl.freshCurrentTitleWithHidde();
        return 0;
    }

    private void FailViewEndWithBehaviour(MDAlertBehaviour ab, TALVENOAdventureFailVIew afv, int btnIndex)
    {
        // Runs after a lost dungeon battle. Button 1 opens the challenge-team view, and 2 the egg
        // screen.
        switch (ab)
        {
            case MDAlertBehaviour.VIEW_DID_HIDDEN:
                DestroyObject(afv.gameObject);
                break;
            case MDAlertBehaviour.CLICK_CANCEL:
                afv.hiddenView();
                break;
            case MDAlertBehaviour.CLICK_OK:
                afv.hiddenView();
                if (btnIndex == 1)
                {
                    ViewToUserRaiders();
                }
                else if (btnIndex == 2)
                {
                    uiCtrl.ViewToEgg(-1);
                }
                break;
            default:
                break;
        }
    }

    private void ViewToUserRaiders()
    {
        // Rebuilds the path main view → sub list → challenge-team item for the last dungeon. It
        // calls OnClickDungeons1Index, then taps the index equal to the floor count; it falls back
        // to OnBack when the dungeon or its list is missing.
        EaseEffect(null, csMainView.gameObject);
        csMainView.didHiddenView();
        uiCtrl.Title_Cur2Sub();
        uiCtrl.haveNewAdventure(false);
        uiCtrl.showRankButton(false);
        uiCtrl.freshCurrentTitleWithHidde();
        mViewState = VIEWState.SubDungeons_State;
        curDungeonsUI = getDungoneUI(TALVENODataManager.getInstance().mDungones);
        if (curDungeonsUI != null)
        {
            OnClickDungeons1Index(curDungeonsUI);
            List<SubDungeons> subDunList = dungeonsCtr.getCommSubDungoneList(curDungeons.cityid);
            if (subDunList != null)
            {
                OnClickSubDungeonsIndex(subDunList.Count);
            }
            else
            {
                OnBack();
            }
        }
        else
        {
            OnBack();
        }
    }

    private void requestPvpCalc(bool win)
    {
        // Needs the saved PVP backup; without it nothing is requested. The calc data is filled
        // before either branch, so ShowCalc can read it.
        List<int> PVPCalcParam = new List<int>();
        PVPBackupData pbd = PVPSaveInformation.Instance.backup;
        if (pbd != null && pbd.info != null)
        {
            PVPDataManager.Instance.calcInfo = new PVPCalcData();
            PVPDataManager.Instance.calcInfo.win = win;
            PVPDataManager.Instance.calcInfo.info = pbd.info;
            PVPDataManager.Instance.calcInfo.type = pbd.type;
            PVPDataManager.Instance.calcInfo.winInfo = pbd.win;
            PVPDataManager.Instance.calcInfo.loseInfo = pbd.lose;

            // In help mode the finish is local and the result shows at once.
            if (PVPDataManager.Instance.IsPvPHelp)
            {
                PVPDataManager.RequestPVPFinish();
                ShowCalc();
            }
            else
            {

                // Otherwise the request sends [opponent ur_id, battleID, 1 for a win or 0 for a
                // loss]; a win gives {id, battle, 1}. The request used depends on the battle type.
                PVPCalcParam.Add(pbd.info.ur_id);
                PVPCalcParam.Add(pbd.battleID);
                PVPCalcParam.Add((win == false) ? 0 : 1);
                TALVENONetController.netCtrlInstance.DeleteRespondEventMethod(ShowPVPCalc);
                TALVENONetController.netCtrlInstance.RegisterRespondMethod(ShowPVPCalc);
                switch (pbd.type)
                {
                    case EPVPBattleType.Normal:
                        TALVENONetController.netCtrlInstance.RequestPVPCalcInfo(PVPCalcParam.ToArray());
                        break;
                    case EPVPBattleType.Friend:
                        TALVENONetController.netCtrlInstance.RequestPVPFriendCalc(PVPCalcParam.ToArray());
                        break;
                    case EPVPBattleType.Revenge:
                        TALVENONetController.netCtrlInstance.RequestPVPRevengeCalc(PVPCalcParam.ToArray());
                        break;
                }
            }
        }

    }

    public override void uiWillShowPart()
    {
        TALVENODataManager sqydm = TALVENODataManager.getInstance();
        SQYUIPlayer.playerInstanse.freshPlayerInfo();
        // Returning into PVP keeps the PVP screen and refreshes its team.
        if (uiCtrl.mUIMoveStatus == SQYUIController.UIMOVE.pvp_P2)
        {
            if (mPVPSystem != null)
            {
                mViewState = VIEWState.PVPMain_State;

                uiCtrl.SetTopInfoActive(false);
                uiCtrl.Title_Cur2Sub();
                mPVPSystem.UpdateTeamInfo();
            }
        }
        else
        {
            if (isFirstIn)
            {
                // Back from a won battle: g_B_UseBall true means a dungeon, so the completion
                // request is sent; false means PVP, so the win result is requested.
                if (sqydm.mViewState == TALVENODataManager.VIEW_DATAS.GAME_2_MENU
                    && sqydm.b_AdventureSuccess)
                {
                    sqydm.mViewState = TALVENODataManager.VIEW_DATAS.NONE;
                    sqydm.b_AdventureSuccess = false;
                    if (BanBattle.g_B_UseBall)
                    {
                        if (TALVENOHelpManager.self.helpIndex == TALVENO_HELP_STATE.HS_CommonDungeons1)
                        {
                            TALVENOHelpManager.self.helpIndex = TALVENO_HELP_STATE.HS_CommonDungeons1End;
                        }
                        if (TALVENOHelpManager.self.helpIndex == TALVENO_HELP_STATE.H2S_PlayCG)
                        {
                            TALVENOHelpManager.self.helpIndex = TALVENO_HELP_STATE.HS_CommonDungeons1End;
                        }
                        this.willCompleteDungeons(false);
                    }
                    else
                    {
                        requestPvpCalc(true);
                    }

                }
                else if (sqydm.mViewState == TALVENODataManager.VIEW_DATAS.GAME_2_MENU
                         && !sqydm.b_AdventureSuccess)
                {
                    // Lost battle: a dungeon returns to the main view, then to the guide or the
                    // failure view; PVP requests the loss result.
                    if (BanBattle.g_B_UseBall)
                    {
                        csMainView.transform.localPosition = v3_InLocalPos;
                        csMainView.didShowView();

                        if (TALVENOHelpManager.self.helpIndex == TALVENO_HELP_STATE.HS_RegistorEnd)
                        {
                            TALVENOHelpManager.self.helpIndex = TALVENO_HELP_STATE.HS_DungonsUINew1;
                            csMainView.showGuideHelp();
                        }
                        else if (sqydm.mGameState == TALVENODataManager.GAME_DATA.AdventureFail)
                        {
                            TALVENOAdventureFailVIew failView = TALVENOAdventureFailVIew.CreateAdFailView();
                            failView.myFailViewEnd += FailViewEndWithBehaviour;
                            failView.showView();
                        }
                    }
                    else
                    {
                        requestPvpCalc(false);
                    }
                }
                else if (TALVENOHelpManager.self.helpIndex == TALVENO_HELP_STATE.HS_RegistorEnd)
                {
                    // A fresh registration starts the dungeon guide on the main view.
                    csMainView.transform.localPosition = v3_InLocalPos;
                    csMainView.didShowView();
                    TALVENOHelpManager.self.helpIndex = TALVENO_HELP_STATE.HS_DungonsUINew1;
                    csMainView.showGuideHelp();
                }
                else if (TALVENOHelpManager.self.helpIndex == TALVENO_HELP_STATE.HS_WillMerge)
                {
                    uiCtrl.showButtonHelp(1);
                }
                else // 完成注册后 new启动
                {
                    //依然保持系统公告界面在第一步
                    if (onApplicationLaunched.noticeController.notice_login != null)
                    {
                        // On a normal login, the login notice (tag 1) opens first and its OK leads
                        // to the target info (tag 2); without a notice, the target info opens
                        // directly. OK on tag 2 starts the daily reward chain.
                        Announcement av = Announcement.CreateAnnouncementView();
                        av.myAlertViewBehaviour += AlertViewWithBehaviour;
                        av.transform.parent = this.transform;
                        av.transform.localPosition = new Vector3(0, 0, -13.0f);
                        av.alertTag = 1;
                        av.showView();
                        mViewState = VIEWState.NoticeView_State;
                    }
                    else
                    {
                        AimInfoUI inf = AimInfoUI.CreateAimInfoUI();
                        inf.myAlertViewBehaviour += AlertViewWithBehaviour;
                        inf.transform.parent = this.transform;
                        inf.transform.localPosition = new Vector3(0, 0, -13.0f);
                        inf.alertTag = 2;
                        inf.showView();
                        mViewState = VIEWState.HelpMsgView_State;
                    }
                }
            }
            else if (TALVENOHelpManager.self.helpIndex == TALVENO_HELP_STATE.H2S_PlayCG)
            {
                // On later entries, the CG guide step shows message 10015, and its hide goes
                // through helpDidHidden.
                if (BanHelpTool.HasInstance)
                {
                    BanHelpTool.Instance.Destroy();
                }
                TALVENOHelpWoman.self.message = StringsController.GetString(10015);
                TALVENOHelpWoman.self.myHelpDidHidden += helpDidHidden;
                TALVENOHelpWoman.self.showTextWithAnimation(true, 1.0f);
            }

            // Every non-PVP entry clears the title and refreshes the main view's team and
            // contents.
            uiCtrl.Title_Cur2None();
            csMainView.updateTeam();
            csMainView.updateView();
        }

    }
    public override void uiWillHiddenPart()
    {
        // Before the part hides, the reward view is closed, the guide overlay removed, and top
        // info and title position restored.
        if (mRewardView != null)
        {
            mRewardView.OnBack();
        }
        if (BanHelpTool.HasInstance)
        {
            BanHelpTool.Instance.Destroy();
        }
        uiCtrl.SetTopInfoActive(true);
        uiCtrl.Title_Position(0);
        StartCoroutine(DeleteFiniteTime(0.1f));
        csMainView.didHiddenView();
    }
    public override void uiDidHiddenPart()
    {
        // Outside PVP, the main view and side menu go back to their closed layout.
        if (uiCtrl.mUIMoveStatus != SQYUIController.UIMOVE.pvp_P2)
        {
            csMainView.transform.position = base.transform.position + v3_InLocalPos;
            csMainView.Menu_item.transform.localPosition = new Vector3(7.947034f, 0.9509391f, -0.8009109f);
            Quaternion temp_Qu = csMainView.arrows.transform.localRotation;
            temp_Qu.y = 0;
            csMainView.arrows.transform.localRotation = temp_Qu;
        }

        // Every sub view is parked and then destroyed. The fields still hold them, but Unity's
        // overloaded null check treats destroyed objects as null, so the create-on-demand checks
        // build new ones.
        View2View = 0;
        if (m_Mission != null)
        {
            m_Mission.DeleteMe();
            m_Mission = null;
        }
        if (mBulletinJump != null)
        {
            mBulletinJump.transform.position = base.transform.position + v3_OutLocalPos;
            SafeDestroyComponentGO(mBulletinJump);
        }

        if (m_SecretMission != null)
        {
            m_SecretMission.DeleteMe();
            m_SecretMission = null;
        }

        if (mSubDgListView != null)
        {
            mSubDgListView.transform.position = base.transform.position + v3_OutLocalPos;

            SafeDestroyComponentGO(mSubDgListView);
        }
        if (mHelperListView != null)
        {
            mHelperListView.transform.position = base.transform.position + v3_OutLocalPos;
            SafeDestroyComponentGO(mHelperListView);
        }

        if (mDgListView != null)
        {
            mDgListView.transform.localPosition = v3_OutLocalPos;
            SafeDestroyComponentGO(mDgListView);
        }
        if (mTDgListView != null)
        {
            mTDgListView.transform.localPosition = v3_OutLocalPos;
            SafeDestroyComponentGO(mTDgListView);
        }
        if (mRewardView != null)
        {
            mRewardView.transform.localPosition = v3_OutLocalPos;
            SafeDestroyComponentGO(mRewardView);
        }
        if (cs_fightConfirm != null)
        {
            cs_fightConfirm.transform.localPosition = v3_OutLocalPos;
            SafeDestroyComponentGO(cs_fightConfirm);
        }
        if (cs_fightWin != null)
        {
            cs_fightWin.transform.localPosition = v3_OutLocalPos;
            SafeDestroyComponentGO(cs_fightWin);
        }
        if (mTJPListView != null)
        {
            mTJPListView.transform.localPosition = v3_OutLocalPos;
            SafeDestroyComponentGO(mTJPListView);
        }
        if (mYXPListView != null)
        {
            mYXPListView.transform.localPosition = v3_OutLocalPos;
            SafeDestroyComponentGO(mYXPListView);
        }
        if (mPetInfoView != null)
        {
            mPetInfoView.transform.localPosition = v3_OutLocalPos;
            SafeDestroyComponentGO(mPetInfoView);

            // The pet model is kept only when lst_DontDelete holds petInfo.
            if (!lst_DontDelete.Contains(IDObject.petInfo))
                ShowOne.DeleteShowPet(ShowOne.SHOW_TYPE.SHOW_ONE);
        }

        if (petIllustrations != null)
        {
            petIllustrations.transform.localScale = v3_OutLocalPos;
            SafeDestroyComponentGO(petIllustrations);
        }
        if (qgPetInformation != null)
        {
            qgPetInformation.transform.localPosition = v3_OutLocalPos;
            SafeDestroyComponentGO(qgPetInformation);


            if (!lst_DontDelete.Contains(IDObject.petInfo))
                ShowOne.DeleteShowPet(ShowOne.SHOW_TYPE.SHOW_ONE);
        }

        if (mMissionView != null)
        {
            mMissionView.transform.localPosition = v3_OutLocalPos;
            SafeDestroyComponentGO(mMissionView);
        }

        if (mGRView != null)
        {
            mGRView.transform.localPosition = v3_OutLocalPos;
            SafeDestroyComponentGO(mGRView);
        }

        if (mGRmvDesView != null)
        {
            mGRmvDesView.transform.localPosition = v3_OutLocalPos;
            SafeDestroyComponentGO(mGRmvDesView);
        }

        if (mGRHowStrongView != null)
        {
            mGRHowStrongView.transform.localPosition = v3_OutLocalPos;
            SafeDestroyComponentGO(mGRHowStrongView);
        }

        if (mStrongItemView != null)
        {
            mStrongItemView.transform.localPosition = v3_OutLocalPos;
            SafeDestroyComponentGO(mStrongItemView);
        }

        if (mExcessManager != null)
        {
            mExcessManager.transform.localPosition = v3_OutLocalPos;
            SafeDestroyComponentGO(mExcessManager);
        }

        if (mRecruitSystem != null)
        {
            mRecruitSystem.transform.localPosition = v3_OutLocalPos;
            SafeDestroyComponentGO(mRecruitSystem);
        }

        if (mDayMissionManager != null)
        {
            mDayMissionManager.transform.localPosition = v3_OutLocalPos;
            SafeDestroyComponentGO(mDayMissionManager);
        }

        if (mRankManager != null)
        {
            mRankManager.transform.localPosition = v3_OutLocalPos;
            SafeDestroyComponentGO(mRankManager);
        }

        if (m_AdventureInfo != null)
        {
            m_AdventureInfo.DeleteMe();
            m_AdventureInfo = null;
        }

        if (mUserRaiders != null)
        {
            mUserRaiders.transform.localPosition = v3_OutLocalPos;
            SafeDestroyComponentGO(mUserRaiders);
        }

        if (mKKFriendListView != null)
        {
            mKKFriendListView.transform.localPosition = v3_OutLocalPos;
            SafeDestroyComponentGO(mKKFriendListView);
        }

        if (mKKAcceptGiftView != null)
        {
            mKKAcceptGiftView.transform.localPosition = v3_OutLocalPos;
            SafeDestroyComponentGO(mKKAcceptGiftView);
        }

        // The PVP view is kept during pvp_P2 so uiWillShowPart can restore it.
        if (mPVPSystem != null && uiCtrl.mUIMoveStatus != SQYUIController.UIMOVE.pvp_P2)
        {
            mPVPSystem.transform.localPosition = v3_OutLocalPos;
            SafeDestroyComponentGO(mPVPSystem);
        }

        if (mLRUIManager != null) // 等级奖励
        {
            mLRUIManager.transform.localPosition = v3_OutLocalPos;
            SafeDestroyComponentGO(mLRUIManager);

        }

        // The state returns to the main view except during pvp_P2; the keep list is cleared in
        // both cases.
        if (uiCtrl.mUIMoveStatus != SQYUIController.UIMOVE.pvp_P2)
        {
            mViewState = VIEWState.MainView_State;
        }
        lst_DontDelete.Clear();
    }

    private void SafeDestroyComponentGO(params object[] css)
    {
        // Destroys each argument's GameObject and the component itself; null or non-Component
        // arguments are skipped. Setting c to null only clears the loop variable.
        foreach (object o in css)
        {
            Component c = o as Component;
            if (c != null)
            {
                Destroy(c.gameObject);
                Destroy(c);
                c = null;
            }
        }
    }

    public override void uiDidShowPart()
    {
        // Outside PVP, advances the guide when entering part 1 and shows the main view, except on
        // the first entry or when bHelp asks to skip it.
        if (uiCtrl.mUIMoveStatus != SQYUIController.UIMOVE.pvp_P2)
        {
            if (TALVENOHelpManager.self.helpIndex == TALVENO_HELP_STATE.HS_WillToPart1)
            {
                TALVENOHelpManager.self.showTargetWithKey(GUIDE_TARGET.GT_CommonDungeon, false, 1.0f);
                TALVENOHelpManager.self.helpIndex = TALVENO_HELP_STATE.HS_Part1Main2;
            }
            else if (TALVENOHelpManager.self.helpIndex == TALVENO_HELP_STATE.HS_TryDungeons)
            {
                csMainView.showGuideHelp();
            }

            if (!isFirstIn && !bHelp)
            {
                csMainView.didShowView();
            }

            bHelp = false;
            isFirstIn = false;
        }
    }

    private void finishPlayCG(object obj)
    {
        // Destroys the CG object passed in. HS_CommonDungeons1 slides the main view in, and
        // HS_CommonDungeons2End ends the second guide.
        Destroy(obj as GameObject);
        if (TALVENOHelpManager.self.helpIndex == TALVENO_HELP_STATE.HS_CommonDungeons1)
        {
            uiCtrl.ObjectEaseDelay(csMainView.gameObject, base.transform.position + v3_InLocalPos, 0.1f);
            csMainView.didShowView();
        }
        else if (TALVENOHelpManager.self.helpIndex == TALVENO_HELP_STATE.HS_CommonDungeons2End)
        {
            TALVENOHelpManager.self.helpIndex = TALVENO_HELP_STATE.H2S_STATE_END;
        }
    }

    public override int uiResetPart()
    {
        // Jumps straight back to the main view from any state. It returns 1 from the sub list, 2
        // from helper selection, confirmation or result, and 0 otherwise. outObj holds the main
        // view and is passed as the incoming object.
        int returnInt = 0;
        GameObject outObj = csMainView.gameObject;
        View2View = 0;
        if (mViewState == VIEWState.SubDungeons_State)
        {
            returnInt = 1;
            EaseEffect(outObj, mSubDgListView.gameObject);
        }
        else if (mViewState == VIEWState.ChoseHelper_State)
        {
            returnInt = 2;
            EaseEffect(outObj, mHelperListView.gameObject);
        }
        else if (mViewState == VIEWState.FightConfirm_State)
        {
            returnInt = 2;
            if (cs_fightConfirm != null)
            {
                EaseEffect(outObj, cs_fightConfirm.gameObject);
            }
            else
            {
                uiCtrl.ObjectEase(outObj, base.transform.position + v3_InLocalPos);
            }
        }
        else if (mViewState == VIEWState.FightWin_State)
        {
            returnInt = 2;
            EaseEffect(outObj, cs_fightWin.gameObject);
        }
        else if (mViewState == VIEWState.Dungeons_State)
        {
            if (mDgListView != null)
            {
                EaseEffect(outObj, mDgListView.gameObject);
            }
            else
            {
                ObjectEase(outObj, v3_InLocalPos);
            }
        }
        else if (mViewState == VIEWState.RewardView_State)
        {
            GooglePlusAccountManager.doSendZenrerixEvent(GooglePlusAccountManager.ZENRERIX_EVENTS.DT_TAP_GIFTS, null, null);
            Adjust.trackEvent("iqtrmo");
            EaseEffect(outObj, mRewardView.gameObject);
        }
        else if (mViewState == VIEWState.TimeDungeons_State)
        {
            GooglePlusAccountManager.doSendZenrerixEvent(GooglePlusAccountManager.ZENRERIX_EVENTS.DT_TAP_LIMITED_TIME_DUNGEON, null, null);
            Adjust.trackEvent("8boehc");
            EaseEffect(outObj, mTDgListView.gameObject);
        }
        else if (mViewState == VIEWState.Adventure)
        {
            EaseEffect(csMainView.gameObject, m_AdventureInfo.GetScrollList().transform.parent.gameObject);
        }
        else if (mViewState == VIEWState.TJPAdventure_State)
        {
            EaseEffect(outObj, mTJPListView.gameObject);
        }
        else if (mViewState == VIEWState.YXPAdventure_State)
        {
            EaseEffect(outObj, mYXPListView.gameObject);
        }
        else if (mViewState == VIEWState.LookPetInfo)
        {
            ShowOne.soInstance.DeleteShowOne();
            EaseEffect(outObj, mPetInfoView.gameObject);
            uiCtrl.SetTopInfoActive(true);
        }
        else if (mViewState == VIEWState.PetIllustrations)
        {
            EaseEffect(outObj, petIllustrations.gameObject);
            if (dailySlot)
            {
                dailySlot.SetActive(true);
            }
        }
        else if (mViewState == VIEWState.PetDataInfo)
        {
            EaseEffect(outObj, qgPetInformation.gameObject);
            ShowOne.soInstance.DeleteShowOne();
        }
        else if (mViewState == VIEWState.MissionInfo)
        {
            EaseEffect(csMainView.gameObject, m_Mission.GetObj());
        }
        else if (mViewState == VIEWState.NOTICE)
        {
            EaseEffect(csMainView.gameObject, mBulletinJump.gameObject);
        }
        else if (mViewState == VIEWState.MissionView)
        {
            EaseEffect(outObj, mMissionView.gameObject);
        }

        else if (mViewState == VIEWState.MissionSecret)
        {
            EaseEffect(csMainView.gameObject, m_SecretMission.gameObject);
        }
        else if (mViewState == VIEWState.RaidersView)
        {
            EaseEffect(outObj, mGRView.gameObject);
            uiCtrl.Title_Position(0);
            uiCtrl.SetTopInfoActive(true);
        }
        else if (mViewState == VIEWState.RaidersItem1)
        {
            EaseEffect(outObj, mGRmvDesView.gameObject);
            uiCtrl.Title_Position(0);
            uiCtrl.SetTopInfoActive(true);
        }
        else if (mViewState == VIEWState.RaidersItem2)
        {
            EaseEffect(outObj, mGRHowStrongView.gameObject);
            uiCtrl.Title_Position(0);
            uiCtrl.SetTopInfoActive(true);
        }
        else if (mViewState == VIEWState.GRStrongItem)
        {
            EaseEffect(outObj, mStrongItemView.gameObject);
            uiCtrl.Title_Position(0);
            uiCtrl.SetTopInfoActive(true);
        }
        else if (mViewState == VIEWState.Excess)
        {
            EaseEffect(outObj, mExcessManager.gameObject);
            uiCtrl.Title_Position(0);
            uiCtrl.SetTopInfoActive(true);
        }
        else if (mViewState == VIEWState.Recruit)
        {
            EaseEffect(outObj, mRecruitSystem.gameObject);
            uiCtrl.Title_Position(0);
            uiCtrl.SetTopInfoActive(true);
        }
        else if (mViewState == VIEWState.DayMission)
        {
            EaseEffect(outObj, mDayMissionManager.gameObject);
            uiCtrl.Title_Position(0);
            uiCtrl.SetTopInfoActive(true);
        }
        else if (mViewState == VIEWState.Ranking)
        {
            EaseEffect(outObj, mRankManager.gameObject);
            uiCtrl.Title_Position(0);
            uiCtrl.SetTopInfoActive(true);

            if (dailySlot)
            {
                dailySlot.SetActive(true);
            }
        }
        else if (mViewState == VIEWState.UserRaiders)
        {
            EaseEffect(outObj, mUserRaiders.gameObject);
            uiCtrl.Title_Position(0);
            uiCtrl.SetTopInfoActive(true);
        }
        else if (mViewState == VIEWState.KAKAO)
        {
            EaseEffect(outObj, mKKFriendListView.gameObject);
            uiCtrl.Title_Position(0);
            uiCtrl.SetTopInfoActive(true);
        }
        else if (mViewState == VIEWState.KAKAO_Accept)
        {
            EaseEffect(outObj, mKKAcceptGiftView.gameObject);
            uiCtrl.Title_Position(0);
            uiCtrl.SetTopInfoActive(true);
        }
        // The reward view's friend panel is closed whatever the state.
        if (mRewardView != null)
        {
            mRewardView.FriendPanel_Back();
        }
        // The main view is refreshed and shown unless it was already the current screen.
        if (mViewState != VIEWState.MainView_State)
        {
            csMainView.updateTeam();
            csMainView.didShowView();
        }

        if (mViewState == VIEWState.PVPMain_State)
        {
            EaseEffect(outObj, mPVPSystem.gameObject);
            uiCtrl.Title_Position(0);
            uiCtrl.SetTopInfoActive(true);
        }
        // The state is always the main view afterwards, with the side menu closed and the arrow
        // rotation reset.
        mViewState = VIEWState.MainView_State;
        uiCtrl.Title_Cur2None();
        uiCtrl.freshCurrentTitleWithHidde();
        uiCtrl.showAdventure(false);
        csMainView.Menu_item.transform.localPosition = new Vector3(7.947034f, 0.9509391f, -0.8009109f);
        Quaternion temp_Qu = csMainView.arrows.transform.localRotation;
        temp_Qu.y = 0;
        csMainView.arrows.transform.localRotation = temp_Qu;
        return returnInt;
    }
    public bool hasPopupWindow()
    {
        // Returns true only when objects named btn_Ok, one of Title or lab_Title, and BanTextView
        // all exist.
        GameObject posText = GameObject.Find("btn_Ok");
        GameObject posTitle = GameObject.Find("Title");
        GameObject posTitle_1 = GameObject.Find("lab_Title");    // 公告变更
        GameObject posBanText = GameObject.Find("BanTextView");
        if (posText != null)
        {
            if (posTitle != null || posTitle_1 != null)
            {
                if (posBanText != null)
                {
                    return true;
                }
            }
        }
        return false;
    }
    //********微软商店 重写*********//
    static string prefix = "admob-";
    static string part1 = "{\"orderId\":\"";
    static string part2 = "\",\"packageName\":\"com.pangeamobile.dragontactics.prod\",\"productId\":\"dragongem_admob_1\",\"purchaseTime\":1428208664010,\"purchaseState\":0,\"purchaseToken\":\"33333\"}";

    public void onRewardAdmob(string value)
    {
        BuyStone.Instance.Init(); // 初始化
        string orderString = prefix + onApplicationLaunched.playerController.ur_id + "-" + System.DateTime.Now.ToString("MMddyyyyHHmmssfff");

        string receiptJson = part1 + orderString + part2;
        BuyStone.Instance.StartRewardLogical(orderString, "fakeSignature", receiptJson);


    }

    private enum VIEWState
    {
        /// <summary>
        /// Screens this controller can show. Values are explicit, and every branch in OnBack,
        /// getTitle and uiResetPart matches one of them.
        /// </summary>
        NoticeView_State = 0,
        HelpMsgView_State = 1,
        MainView_State = 2,
        RewardView_State = 3,
        ComingSoon_State = 4,
        Dungeons_State = 5,
        SubDungeons_State = 6,
        Adventure = 7,
        ChoseHelper_State = 8,
        FightConfirm_State = 9,
        FightWin_State = 10,
        TimeDungeons_State = 11,
        PVPMain_State = 12,
        AddAdventruer = 13,
        LookPetInfo = 14,
        PetIllustrations = 15,
        PetDataInfo = 16,
        MissionInfo = 17,
        MissionView = 18,
        MissionSecret = 19,
        TJPAdventure_State = 20,
        RaidersView = 21,
        RaidersItem1 = 22,
        RaidersItem2 = 23,
        GRStrongItem = 24,
        Excess = 25,
        Recruit = 26,
        DayMission = 27,
        Ranking = 28,
        NOTICE = 29,
        PetInformation = 30,
        YXPAdventure_State = 31,
        UserRaiders = 32,
        KAKAO = 33,
        KAKAO_Accept = 34,
        NEW_LV_Reward = 35,
    }

}
