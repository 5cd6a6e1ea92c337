/*
 * Builds the guide topic list once, at creation. Each topic from the guide controller gets a text
 * cell at its list slot; then the height is updated and taps go to OnTapIndex.
 */
using UnityEngine;
using System.Collections.Generic;

// The game guide: its topics; a tap opens the topic in part 1.
public class TALVENOGameRaidersView : MonoBehaviour
{
    [SerializeField]
    private ScrollList raidersList;

    private List<Raiders> raiders;

    public static TALVENOGameRaidersView CreateGRView()
    {
        GameObject go = Instantiate(PrefabLoader.getPrefab("Pack/TALVENOGameRaidersView", LoadType.GAMEOBJECT)) as GameObject;
        TALVENOGameRaidersView v = go.GetComponent<TALVENOGameRaidersView>();
        // The list is kept so that a tap index maps to the topic its cell shows.
        v.raiders = GameRaidersController.getInstance().raidersList;
        for (int i = 0; i < v.raiders.Count; i++)
        {
            GameObject cell = new GameObject("raiders" + v.raiders[i].id);
            cell.AddComponent<MDSQYText>().text = v.raiders[i].King_Title;
            cell.transform.position = v.raidersList.GetPos(i);
            v.raidersList.AddScrollItem(cell);
        }
        v.raidersList.UpdateHeight(true);
        v.raidersList.myOnTapDeletate += v.OnTapIndex;
        return v;
    }

    private void OnTapIndex(int index)
    {
        // Cells were added in list order, so raiders[index] is the tapped topic.
        TALVENOPart1Controller.part1Instance.SelectRaiders(raiders[index]);
    }
}
