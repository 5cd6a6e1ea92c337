/*
 * Shows players as helper cells in a scroll list and reports a tap through mySelectHelper; each
 * cell reports holding through myHoldHelper. A reload replaces the stored players, clears the
 * scroll list and builds one cell per player at its slot.
 */
using System.Collections.Generic;
using UnityEngine;

// The helpers to take into the adventure: a tap chooses one, holding one shows its pet.
public class TALVENOHelperListView : MonoBehaviour
{
    public delegate void HelperWithPlayer(Player p);
    public HelperWithPlayer mySelectHelper;
    public HelperWithPlayer myHoldHelper;

    [SerializeField]
    private ScrollList helperList;
    private List<Player> players = new List<Player>();

    public static TALVENOHelperListView CreateHelperListView()
    {
        Object prefab = PrefabLoader.getPrefab("Pack/TALVENOHelperListView", LoadType.GAMEOBJECT);
        TALVENOHelperListView view = (Object.Instantiate(prefab) as GameObject).GetComponent<TALVENOHelperListView>();
        view.helperList.myOnTapDeletate += view.OnTapIndex;
        return view;
    }

    public void reloadHelperListViewWithPlayers(List<Player> list)
    {
        // The reference is kept rather than copied, so tap indices map onto this list.
        players = list;
        helperList.AllReset();
        for (int i = 0; i < list.Count; i++)
        {
            TALVENOHelperCell cell = TALVENOHelperCell.CreateCell(this, list[i]);
            cell.transform.position = helperList.GetPos(i);
            helperList.AddScrollItem(cell.gameObject);
        }
        helperList.UpdateHeight(true);
    }

    private void OnTapIndex(int index)
    {
        // The bound check guards against an index past the stored players.
        if (index < players.Count && mySelectHelper != null)
        {
            mySelectHelper(players[index]);
        }
    }
}
