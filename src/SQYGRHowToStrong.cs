/*
 * Lists the items of the "how to get strong" topic as text cells in a scroll list. A tap on a cell
 * passes its index to OnTapIndex, which hands the matching item to the part 1 controller.
 */
using UnityEngine;
using System.Collections.Generic;

// The guide topic "how to get strong": its items; a tap opens the item in part 1.
public class SQYGRHowToStrong : MonoBehaviour
{
    [SerializeField]
    private ScrollList itemList;

    private List<RaidersItem> items = new List<RaidersItem>();

    public static SQYGRHowToStrong CreateStrongView()
    {
        GameObject go = Instantiate(PrefabLoader.getPrefab("Pack/SQYGRHowToStrong", LoadType.GAMEOBJECT)) as GameObject;
        SQYGRHowToStrong v = go.GetComponent<SQYGRHowToStrong>();
        // Subscribes once, when the view is created, so FreshUI can be called again without adding
        // the handler twice.
        v.itemList.myOnTapDeletate += v.OnTapIndex;
        return v;
    }

    public void FreshUI(List<RaidersItem> list)
    {
        // Keeps the list so that a tapped cell's index maps back to its item.
        items = list;
        itemList.AllReset();
        for (int i = 0; i < list.Count; i++)
        {
            GameObject cell = new GameObject("item" + list[i].id);
            cell.AddComponent<MDSQYText>().text = list[i].title;
            cell.transform.position = itemList.GetPos(i);
            itemList.AddScrollItem(cell);
        }
        itemList.UpdateHeight(true);
    }

    private void OnTapIndex(int index)
    {
        // Assumes the tapped index is within the list given to the last FreshUI call.
        TALVENOPart1Controller.part1Instance.SelectHowStrongItem(items[index]);
    }
}
