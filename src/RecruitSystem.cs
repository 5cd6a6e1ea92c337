using UnityEngine;

// The recruit screen: the rewards page and, behind the title button, the invite page with the player's code.
public class RecruitSystem : MonoBehaviour
{
    [SerializeField]
    private GameObject go_Reward;
    [SerializeField]
    private GameObject go_Invite;
    [SerializeField]
    private MDSQYText lab_Reward;
    [SerializeField]
    private MDSQYText lab_Invite;

    private bool bInvite = false;

    public static RecruitSystem CreateRecruitSystem()
    {
        GameObject go = Instantiate(PrefabLoader.getPrefab("Pack/RecruitSystem", LoadType.GAMEOBJECT)) as GameObject;
        return go.GetComponent<RecruitSystem>();
    }

    public void SetVisible(bool visible)
    {
        gameObject.SetActive(visible);
        if (visible)
        {
            lab_Reward.text = StringsController.GetString(38033);
            lab_Invite.text = string.Format(StringsController.GetString(38034), onApplicationLaunched.playerController.ur_id);
            show(false);
        }
    }

    // the title bar's button switches the page
    public void onClickTitle()
    {
        show(!bInvite);
    }

    // true when the screen itself may be left
    public bool onBack()
    {
        if (bInvite)
        {
            onClickTitle();
            return false;
        }
        return true;
    }

    public string getTitleName()
    {
        return StringsController.GetString(bInvite ? 38032 : 38031);
    }

    public string getTitleBtnName()
    {
        return StringsController.GetString(bInvite ? 38031 : 38032);
    }

    private void show(bool invite)
    {
        bInvite = invite;
        go_Reward.SetActive(!invite);
        go_Invite.SetActive(invite);
    }
}
