/*
 * Builds the screen from the levels that NewLevelRewardManager holds at creation. Each level gets
 * one text item, placed at the scroll list's position for its index, and then the list height is
 * updated. Levels that arrive later are not added.
 */
using UnityEngine;

// The level rewards screen: each level whose reward is waiting.
public class NewLevelRewardUIManager : MonoBehaviour
{
    [SerializeField]
    private ScrollList rewardList;

    public static NewLevelRewardUIManager createNewRewardUI()
    {
        GameObject go = Instantiate(PrefabLoader.getPrefab("Pack/NewLevelRewardUIManager", LoadType.GAMEOBJECT)) as GameObject;
        NewLevelRewardUIManager v = go.GetComponent<NewLevelRewardUIManager>();
        // getInstance also re-registers the manager's reward-list handler on the current network
        // controller.
        int[] levels = NewLevelRewardManager.getInstance().rewardLevels;
        for (int i = 0; i < levels.Length; i++)
        {
            GameObject cell = new GameObject("reward" + levels[i]);
            cell.AddComponent<MDSQYText>().text = string.Format(StringsController.GetString(38041), levels[i]);
            cell.transform.position = v.rewardList.GetPos(i);
            v.rewardList.AddScrollItem(cell);
        }
        v.rewardList.UpdateHeight(true);
        return v;
    }
}
