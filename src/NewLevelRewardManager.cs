// The level rewards waiting for the player, from the reward list answer; isComing tells their count.
public class NewLevelRewardManager
{
    public delegate void RewardIsComing(int count);
    public event RewardIsComing isComing;

    public int[] rewardLevels = new int[0];
    private static NewLevelRewardManager instance;

    public static NewLevelRewardManager getInstance()
    {
        if (instance == null)
        {
            instance = new NewLevelRewardManager();
        }
        // once on whichever network controller is current
        TALVENONetController.netCtrlInstance.DeleteRespondEventMethod(instance.ResponseRewardList);
        TALVENONetController.netCtrlInstance.RegisterRespondMethod(instance.ResponseRewardList);
        return instance;
    }

    private void ResponseRewardList(Response r)
    {
        CommonResponse list = r as CommonResponse;
        if (list == null || list.status == Response.ERROR || r.request == null || r.request.requestType != RequestType.GET_REWARD_LIST)
        {
            return;
        }
        rewardLevels = list.data ?? new int[0];
        if (isComing != null)
        {
            isComing(rewardLevels.Length);
        }
    }
}
