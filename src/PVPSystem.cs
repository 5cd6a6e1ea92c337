/*
 * Runs the PVP screen as four pages: main, rank, shop and result. Only one page is active at a
 * time, and the state field records which one. Changing the page goes through show and then
 * refreshes the shared title bar. The title bar in turn calls back into getTitleName, which reads
 * the state. ShowCalc opens straight onto the result page with the data that PVPDataManager holds.
 */
using UnityEngine;
using System.Collections;

// The PVP screen: main page, ranking, shop and a battle's result page.
public class PVPSystem : MonoBehaviour
{
    [SerializeField]
    private PVPMainView mainView;
    [SerializeField]
    private GameObject go_Rank;
    [SerializeField]
    private GameObject go_Shop;
    [SerializeField]
    private GameObject go_Calc;
    [SerializeField]
    private MDSQYText lab_Calc;

    /// <summary>
    /// Back, the title text and the shown page all read this value, so it must be changed only
    /// through show.
    /// </summary>
    private EPVPViewState state = EPVPViewState.Main;

    public static PVPSystem CreatePVPSystem()
    {
        GameObject go = Instantiate(PrefabLoader.getPrefab("Pack/PVPSystem", LoadType.GAMEOBJECT)) as GameObject;
        return go.GetComponent<PVPSystem>();
    }

    public void SetVisible(bool visible)
    {
        gameObject.SetActive(visible);
        if (visible)
        {
            mainView.FreshUI();
            show(EPVPViewState.Main);
            SQYUIController.uiCtrlInstance.Title_Cur2Sub();
        }
    }

    public void UpdateTeamInfo()
    {
        mainView.FreshUI();
    }

    public void OnPrimaryClicked(int index)
    {
        // The index is cast to EPVPViewState as it is, so callers must pass the enum's own values.
        show((EPVPViewState)index);
        freshTitle();
    }

    // the title bar's rank button
    public void onClickTitle()
    {
        OnPrimaryClicked((int)EPVPViewState.Rank);
    }

    // true when the screen itself may be left
    public bool onBack()
    {
        if (state == EPVPViewState.Main)
        {
            return true;
        }
        // From any other page, back returns to the main page and keeps the player on this screen.
        OnPrimaryClicked((int)EPVPViewState.Main);
        return false;
    }

    public void ShowCalc()
    {
        // Needs PVPDataManager.calcInfo and its info to be set before this call, since both are
        // read without a check.
        PVPCalcData calc = PVPDataManager.Instance.calcInfo;
        string result = calc.win ? string.Format(StringsController.GetString(38015), calc.winInfo)
                                 : string.Format(StringsController.GetString(38016), calc.loseInfo);
        lab_Calc.text = calc.info.name + "\n" + result;
        gameObject.SetActive(true);
        mainView.FreshUI();
        show(EPVPViewState.Calc);
        // The title bar is refreshed a frame later, in freshTitleIE, not right here.
        StartCoroutine(freshTitleIE());
    }

    public string getTitleName()
    {
        if (state == EPVPViewState.Main)
        {
            // On the main page, asking for the title also turns on the rank button and refreshes
            // its subtitle.
            SQYUIController.uiCtrlInstance.showRankButton(true);
            SQYUIController.uiCtrlInstance.freshCurrentSubTitleRank();
        }
        // The string id is 38011 plus the page's enum value, so the string table must follow the
        // enum's order.
        return StringsController.GetString(38011 + (int)state);
    }

    public string getTitleBtnName()
    {
        return StringsController.GetString(38012);
    }

    private void show(EPVPViewState s)
    {
        state = s;
        // Exactly one page's object is active after this call: the one matching s.
        mainView.gameObject.SetActive(s == EPVPViewState.Main);
        go_Rank.SetActive(s == EPVPViewState.Rank);
        go_Shop.SetActive(s == EPVPViewState.Shop);
        go_Calc.SetActive(s == EPVPViewState.Calc);
    }

    private void freshTitle()
    {
        SQYUIController.uiCtrlInstance.Title_Cur2Sub();
        SQYUIController.uiCtrlInstance.freshCurrentTitleWithHidde();
    }

    // the part takes the result page's state after this frame
    private IEnumerator freshTitleIE()
    {
        // Waits one frame so the title bar reads the state only after the result page has been
        // set.
        yield return null;
        freshTitle();
    }
}
