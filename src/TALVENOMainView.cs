using UnityEngine;

// Part 1's main view: its buttons, the side menu (Menu_item, arrows), the banner strip and the badges.
// A button tap is SendMessage("ButtonOnClick", index) on the view's object (named TALVENOMainView).
public class TALVENOMainView : MonoBehaviour
{
    public GameObject Menu_item;
    public GameObject arrows;

    [SerializeField]
    private BulletinManager mBulletin;
    [SerializeField]
    private GameObject btn_NewLevel;
    [SerializeField]
    private GameObject btn_LimitedSale;
    [SerializeField]
    private GameObject sp_RewardNew;
    [SerializeField]
    private MDSQYText lab_PetBox;

    public static TALVENOMainView CreateMainView()
    {
        GameObject go = EmptyLoad.CreateObj(PrefabLoader.getPrefab("Pack/TALVENOMainView", LoadType.GAMEOBJECT));
        go.name = "TALVENOMainView";
        go.SetActive(true);
        return go.GetComponent<TALVENOMainView>();
    }

    public void ButtonOnClick(int index)
    {
        if (SQYUIController.CanTouch && !SQYUIController.LockTouch)
        {
            TALVENOPart1Controller.part1Instance.OnBtnMainView(index);
        }
    }

    // The banner strip loads its images the first time the view shows.
    public void didShowView()
    {
        mBulletin.IsMainView(true);
        mBulletin.SetScrollListInfo();
        mBulletin.gameObject.SetActive(true);
        mBulletin.SetVisible(true);
        updateLimitedTimeView();
    }

    // The view only moves off screen (part 1 eases it); the banner strip goes on loading.
    public void didHiddenView()
    {
    }

    public void updateView()
    {
        updateLimitedTimeView();
        updateTeam();
    }

    // The pets held against the pet box size.
    public void updateTeam()
    {
        lab_PetBox.text = onApplicationLaunched.petController.ownedPetsArray.Count + "/" + onApplicationLaunched.playerController.ur_petBox;
    }

    // The guide's arrow on the adventure button (the child named GT_CommonDungeon).
    public void showGuideHelp()
    {
        TALVENOHelpManager.self.showTargetWithKey(GUIDE_TARGET.GT_CommonDungeon, false, 0.5f);
    }

    public void showNewLevelBtn(bool show)
    {
        btn_NewLevel.SetActive(show);
    }

    // The rewards have been looked at: the reward button's badge goes.
    public void updateDailyRewardCount()
    {
        sp_RewardNew.SetActive(false);
    }

    // The limited-time sale button shows while a bundle is on sale.
    public void updateLimitedTimeView()
    {
        btn_LimitedSale.SetActive(onApplicationLaunched.shopController.mLimitedTimeBundle != null);
    }
}
