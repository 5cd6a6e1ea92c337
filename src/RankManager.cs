/*
 * Builds the ranking screen from RankDataManager.rankList each time it is shown. It makes one text
 * cell per player, in list order, and places each cell at the scroll list's slot for that index.
 */
using UnityEngine;

// The ranking screen.
public class RankManager : MonoBehaviour
{
    [SerializeField]
    private ScrollList rankList;

    public static RankManager CreateRankManager()
    {
        GameObject go = Instantiate(PrefabLoader.getPrefab("Pack/RankManager", LoadType.GAMEOBJECT)) as GameObject;
        return go.GetComponent<RankManager>();
    }

    public void SetVisible(bool visible)
    {
        gameObject.SetActive(visible);
        // Clears the old cells first, so showing the screen again does not add duplicates.
        rankList.AllReset();
        Player[] list = RankDataManager.rankList;
        for (int i = 0; i < list.Length; i++)
        {
            // Cells are named by rank from 1, so list index 0 becomes "rank1".
            GameObject cell = new GameObject("rank" + (i + 1));
            // String 38036 receives the rank, the name and the level as arguments 0, 1 and 2.
            cell.AddComponent<MDSQYText>().text = string.Format(StringsController.GetString(38036), i + 1, list[i].name, list[i].level);
            cell.transform.position = rankList.GetPos(i);
            rankList.AddScrollItem(cell);
        }
        rankList.UpdateHeight(true);
    }

    public bool onBack()
    {
        return true;
    }

    public string getTitleName()
    {
        return StringsController.GetString(38035);
    }
}
