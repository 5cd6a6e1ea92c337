using System.Collections;
using UnityEngine;

// The menu scene's frame: title bar, bottom bar (part buttons, talent button), top info, background,
// and switching between the parts Part_1 ... Part_6 (found by name; index 0 is Part_1).
// Taps are SendMessage on this object: OnBtnPartWithIndex(i), OnBtnBack, OnBtnRank, OnBtnAdventure, OnBtnTalent;
// a second tap on the shown part resets it (uiResetPart), and a ViewTo... call on the shown part does the same;
// the parts have one screen each, so a ViewTo... call only switches to its part; the friends one (no Part_5) opens part 1's friend list.
public class SQYUIController : MonoBehaviour
{
    public enum UIMOVE { NONE, pvp_P2 }

    public enum TAP_BTN { TB_AddPower }

    private const int PART_COUNT = 6;
    private const int PART_PET = 1;
    private const int PART_SHOP = 2;
    private const int PART_EGG = 3;
    private const int PART_FRIEND = 4;
    private const int PART_OTHER = 5;
    private const float EASE_TIME = 0.4f;

    public static SQYUIController uiCtrlInstance;
    public static bool CanTouch = true;
    public static bool LockTouch = false;
    public static GameObject dailyslot;

    public UIMOVE mUIMoveStatus = UIMOVE.NONE;
    public int AdventureType = 0;
    public bool bCanClickButtons = true;

    [SerializeField]
    private GameObject go_Title;
    [SerializeField]
    private MDSQYText lab_Title;
    [SerializeField]
    private GameObject btn_Rank;
    [SerializeField]
    private MDSQYText lab_Rank;
    [SerializeField]
    private GameObject btn_Adventure;
    [SerializeField]
    private GameObject sp_NewAdventure;
    [SerializeField]
    private GameObject go_Bottom;
    [SerializeField]
    private GameObject[] btn_Parts;
    [SerializeField]
    private GameObject btn_Talent;
    [SerializeField]
    private GameObject go_TopInfo;
    [SerializeField]
    private GameObject go_Background;
    [SerializeField]
    private GameObject go_HelpArrow;

    private Vector3[] v3_TitlePos = { new Vector3(0f, 4.2f, -1f), new Vector3(0f, 5.2f, -1f) };
    private TALVENOPartBaseController[] parts = new TALVENOPartBaseController[PART_COUNT];
    private int curPart = -1;

    void Awake()
    {
        uiCtrlInstance = this;
        CanTouch = true;
        LockTouch = false;
        // back from a battle: the adventure list the player entered it from (part 1 keeps it in the prefs)
        AdventureType = onApplicationLaunched.playerController.prefs.adventureType;
    }

    void Start()
    {
        for (int i = 0; i < PART_COUNT; i++)
        {
            GameObject go = GameObject.Find("Part_" + (i + 1));
            if (go != null)
            {
                parts[i] = go.GetComponent<TALVENOPartBaseController>();
                go.SetActive(false);
            }
        }
        go_HelpArrow.SetActive(false);
        curPart = 0;
        parts[0].gameObject.SetActive(true);
        parts[0].uiWillShowPart();
        freshCurrentTitleWithHidde();
        parts[0].uiDidShowPart();
    }

    void OnDestroy()
    {
        if (uiCtrlInstance == this)
        {
            uiCtrlInstance = null;
        }
    }

    private bool canTap()
    {
        return CanTouch && !LockTouch && bCanClickButtons;
    }

    private TALVENOPartBaseController current
    {
        get { return parts[curPart]; }
    }

    #region part switching

    public void OnBtnPartWithIndex(int index)
    {
        if (!canTap())
        {
            return;
        }
        if (index == PART_FRIEND)
        {
            ViewToFriend();
            return;
        }
        if (parts[index] == null)
        {
            return;
        }
        go_HelpArrow.SetActive(false);
        if (index == curPart)
        {
            current.uiResetPart();
            return;
        }
        TALVENOPartBaseController from = current;
        TALVENOPartBaseController to = parts[index];
        from.uiWillHiddenPart();
        curPart = index;
        to.gameObject.SetActive(true);
        to.uiWillShowPart();
        from.uiDidHiddenPart();
        from.gameObject.SetActive(false);
        if (dailyslot)
        {
            dailyslot.SetActive(index == 0);
        }
        freshCurrentTitleWithHidde();
        to.uiDidShowPart();
    }

    public void ViewToTeam()
    {
        OnBtnPartWithIndex(PART_PET);
    }

    public void ViewToSellPet()
    {
        OnBtnPartWithIndex(PART_PET);
    }

    public void ViewToMergePet()
    {
        OnBtnPartWithIndex(PART_PET);
    }

    public void ViewToShop(int index)
    {
        OnBtnPartWithIndex(PART_SHOP);
    }

    public void ViewToStoneShop()
    {
        OnBtnPartWithIndex(PART_SHOP);
    }

    public void ViewToEgg(int index)
    {
        OnBtnPartWithIndex(PART_EGG);
    }

    // The friend list is part 1's main-view screen (button 17); from the banner board it opens as the board's other jumps do.
    public void ViewToFriend()
    {
        if (!TALVENOPart1Controller.part1Instance.BulletinJumpWith(17))
        {
            OnBtnPartWithIndex(0);
            TALVENOPart1Controller.part1Instance.OnBtnMainView(17);
        }
    }

    public void ViewToPartOther()
    {
        OnBtnPartWithIndex(PART_OTHER);
    }

    #endregion

    #region bars

    void OnBtnBack()
    {
        if (canTap())
        {
            current.OnBack();
        }
    }

    void OnBtnRank()
    {
        if (canTap())
        {
            current.OnBtnRank();
        }
    }

    void OnBtnAdventure()
    {
        if (canTap())
        {
            current.OnBtnAdventure();
        }
    }

    void OnBtnTalent()
    {
        if (canTap())
        {
            go_HelpArrow.SetActive(false);
            TALVENOTalentController.CreateTalentView();
        }
    }

    // Stamina is restored with stones, which the stone shop sells.
    public void ReceiveTapButton(TAP_BTN btn)
    {
        if (btn == TAP_BTN.TB_AddPower)
        {
            ViewToStoneShop();
        }
    }

    public void Title_Cur2Sub()
    {
        go_Title.SetActive(true);
    }

    public void Title_Cur2None()
    {
        go_Title.SetActive(false);
    }

    public void Title_Position(int index)
    {
        go_Title.transform.localPosition = v3_TitlePos[index];
    }

    // The title is read at the end of the frame, once the part has taken the state of its new screen.
    public void freshCurrentTitleWithHidde()
    {
        StartCoroutine(freshTitleIE());
    }

    private IEnumerator freshTitleIE()
    {
        yield return new WaitForEndOfFrame();
        string title = current.getTitle();
        lab_Title.text = title;
        lab_Title.gameObject.SetActive(!string.IsNullOrEmpty(title));
    }

    public void freshCurrentSubTitleRank()
    {
        lab_Rank.text = current.getRankTitle();
    }

    public void showRankButton(bool show)
    {
        btn_Rank.SetActive(show);
    }

    public void showAdventure(bool show)
    {
        btn_Adventure.SetActive(show);
    }

    public void haveNewAdventure(bool have)
    {
        sp_NewAdventure.SetActive(have);
    }

    public void SetBottomActive(bool active)
    {
        go_Bottom.SetActive(active);
    }

    public void SetTopInfoActive(bool active)
    {
        go_TopInfo.SetActive(active);
    }

    // The background fades in over time; it goes at once.
    public void SetBackgroundActive(bool active, float time)
    {
        if (active && !go_Background.activeSelf)
        {
            go_Background.SetActive(true);
            go_Background.GetComponent<SXSprite>().color = new Color(1, 1, 1, 0);
            MiniItween.ColorTo(go_Background, new Vector4(1, 1, 1, 1), time);
        }
        else if (!active)
        {
            go_Background.SetActive(false);
        }
    }

    // The guide's arrow on the bottom bar's part button.
    public void showButtonHelp(int index)
    {
        showHelpOn(btn_Parts[index]);
    }

    // The guide's arrow on the talent button.
    public void showXQButtonHelp()
    {
        showHelpOn(btn_Talent);
    }

    private void showHelpOn(GameObject button)
    {
        go_HelpArrow.transform.parent = button.transform;
        go_HelpArrow.transform.localPosition = new Vector3(0f, 0f, -1f);
        go_HelpArrow.SetActive(true);
    }

    #endregion

    #region ease

    public void ObjectEase(GameObject go, Vector3 position)
    {
        MiniItween.MoveTo(go, toLocal(go, position), EASE_TIME, MiniItween.EasingType.EaseOutQuart);
    }

    public void ObjectEaseDelay(GameObject go, Vector3 position, float delay)
    {
        CanTouch = false;
        StartCoroutine(ObjectEaseDelayIE(go, position, delay));
    }

    private IEnumerator ObjectEaseDelayIE(GameObject go, Vector3 position, float delay)
    {
        yield return new WaitForSeconds(delay);
        MiniItween it = MiniItween.MoveTo(go, toLocal(go, position), EASE_TIME, MiniItween.EasingType.EaseOutQuart);
        it.myDelegateFuncWithObject += ObjectEaseDelayEnd;
    }

    private void ObjectEaseDelayEnd(GameObject go)
    {
        CanTouch = true;
    }

    private static Vector3 toLocal(GameObject go, Vector3 position)
    {
        Transform parent = go.transform.parent;
        return parent == null ? position : parent.InverseTransformPoint(position);
    }

    #endregion
}
