/*
 * Builds a dungeon list on a ScrollList. Create instantiates the prefab, hooks the list's taps to
 * OnTapIndex and requests helpers. A reload then rebuilds one adventure cell per dungeon and keeps
 * the list, so a tapped index maps back to its DungeonsUI. Subclasses reuse Create and reload with
 * other dungeon lists.
 */
using System.Collections.Generic;
using UnityEngine;

// The adventure's dungeon list (normal dungeons); a tap on a dungeon hands it on. Opening it asks for fresh helpers.
public class TALVENODungeonsListView : MonoBehaviour
{
    public delegate void OnSelectACellWithDungeons(DungeonsUI dui);
    public OnSelectACellWithDungeons myOnSelectACellWithDungeons;

    [SerializeField]
    protected ScrollList dungeonsList;
    protected List<DungeonsUI> dungeons = new List<DungeonsUI>();

    public static TALVENODungeonsListView CreateDungeonsListView()
    {
        return Create<TALVENODungeonsListView>("Pack/TALVENODungeonsListView");
    }

    protected static T Create<T>(string path) where T : TALVENODungeonsListView
    {
        Object prefab = PrefabLoader.getPrefab(path, LoadType.GAMEOBJECT);
        GameObject obj = Object.Instantiate(prefab) as GameObject;
        T view = obj.GetComponent<T>();
        view.dungeonsList.myOnTapDeletate += view.OnTapIndex;
        onApplicationLaunched.playerController.assistantCtrl.requestAssistantList();
        return view;
    }

    public virtual void reloadDungeonsListView()
    {
        reload(onApplicationLaunched.dungeonsController.getCommDungoneList());
    }

    protected void reload(List<DungeonsUI> list)
    {
        dungeons = list;
        dungeonsList.AllReset();
        for (int i = 0; i < list.Count; i++)
        {
            SQYUIAdventure cell = SQYUIAdventure.CreateAdventure();
            cell.Title = list[i].dungeons.cityname;
            // cityType counts from 1 while the cell's frame counts from 0, so type 1 shows frame
            // 0.
            cell.curFrame = list[i].dungeons.cityType - 1;
            cell.transform.position = dungeonsList.GetPos(i);
            dungeonsList.AddScrollItem(cell.gameObject);
            TALVENO_HELP_STATE help = TALVENOHelpManager.self.helpIndex;
            int city = list[i].dungeons.cityid;
            // During these three guide steps, only the matching city's cell (1, 2 or 5) gets the
            // arrow, and its tap comes back through OnHelp.
            if (help == TALVENO_HELP_STATE.HS_DungonsUINew1 && city == 1 || help == TALVENO_HELP_STATE.HS_Part1Main2 && city == 2 || help == TALVENO_HELP_STATE.HS_TryDungeons && city == 5)
            {
                cell.showHelpWithIndex(i);
                cell.myHelpWithIndex += OnHelp;
            }
        }
        // The height is set once all cells are added, and the list is scrolled back to its top.
        dungeonsList.UpdateHeight(true);
    }

    // the guide's arrow on the trial's dungeon; the first trial goes on to its floor's arrow
    private void OnHelp(SQYUIAdventure cell, int index)
    {
        if (TALVENOHelpManager.self.helpIndex == TALVENO_HELP_STATE.HS_DungonsUINew1)
            TALVENOHelpManager.self.helpIndex = TALVENO_HELP_STATE.HS_DungonsUINew11;
        OnTapIndex(index);
    }

    private void OnTapIndex(int index)
    {
        // An index past the current list, or a missing listener, does nothing.
        if (index < dungeons.Count && myOnSelectACellWithDungeons != null)
        {
            myOnSelectACellWithDungeons(dungeons[index]);
        }
    }
}
