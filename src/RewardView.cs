using UnityEngine;

// The rewards screen of the main view, with its friend-gift panel.
public class RewardView : MDBaseAlertView
{
    [SerializeField]
    private MDSQYText lab_Content;
    [SerializeField]
    private GameObject go_FriendPanel;

    public static RewardView CreateRewardView()
    {
        GameObject go = Instantiate(PrefabLoader.getPrefab("Pack/RewardView", LoadType.GAMEOBJECT)) as GameObject;
        RewardView v = go.GetComponent<RewardView>();
        v.lab_Content.text = StringsController.GetString(38001);
        v.go_FriendPanel.SetActive(false);
        return v;
    }

    // true when the screen itself may be left
    public bool OnBack()
    {
        if (go_FriendPanel.activeSelf)
        {
            FriendPanel_Back();
            return false;
        }
        return true;
    }

    public void FriendPanel_Back()
    {
        go_FriendPanel.SetActive(false);
    }

    private void OnBtnFriend()
    {
        go_FriendPanel.SetActive(true);
    }
}
