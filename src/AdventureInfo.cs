/*
 * Builds the ranking view once and fills its scroll list with one dungeon's rows from part 6's
 * common or boss list. Entries keeps each shown row's index into that list, and current picks the
 * row whose index GetBossIndex and GetCommonIndex return. Call with bNext false first so that
 * entries is filled.
 */
using System.Collections.Generic;
using UnityEngine;

// The adventure ranking of a dungeon: its boss entries (normal dungeons) or common entries
// (limited-time) from part 6's lists; the rank button steps to the next entry.
public class AdventureInfo
{
    private GameObject view;
    private ScrollList list;
    private List<int> entries = new List<int>();
    private int current;

    public void CreateAdventrue(int cityid, GameObject parent, bool bTime, bool bNext)
    {
        if (view == null)
        {
            view = Object.Instantiate(PrefabLoader.getPrefab("Pack/AdventureInfo", LoadType.GAMEOBJECT)) as GameObject;
            view.transform.parent = parent.transform;
            view.transform.localPosition = new Vector3(14.5f, 0f, 0f);
            list = view.GetComponentInChildren<ScrollList>();
        }
        if (bNext)
        {
            // Wraps past the last row, so with 3 entries 2 becomes 0; it returns before any
            // rebuild, so the rows stay as they are.
            current = (current + 1) % entries.Count;
            return;
        }
        TALVENOPart6Controller p6 = TALVENOPart6Controller.getInstance();
        entries.Clear();
        current = 0;
        list.AllReset();
        int count = bTime ? p6.AdventureCommonList.Count : p6.AdventureBossList.Count;
        for (int i = 0; i < count; i++)
        {
            if ((bTime ? p6.AdventureCommonList[i].cityid : p6.AdventureBossList[i].cityid) != cityid)
                continue;
            AdventureItem item = AdventureItem.Create();
            item.SetText(bTime ? p6.AdventureCommonList[i].floorName : p6.AdventureBossList[i].floorName);
            // Each row takes the slot after the rows added so far, so rows stack without gaps
            // where other dungeons' rows are skipped.
            item.transform.position = list.GetPos(entries.Count);
            list.AddScrollItem(item.gameObject);
            entries.Add(i);
        }
        list.UpdateHeight(true);
    }

    public List<int> GetList()
    {
        return entries;
    }

    public ScrollList GetScrollList()
    {
        return list;
    }

    public int GetBossIndex()
    {
        // Both getters return the same stored index; which list it points into depends on bTime at
        // the last rebuild.
        return entries[current];
    }

    public int GetCommonIndex()
    {
        return entries[current];
    }

    public void DeleteMe()
    {
        Object.Destroy(view);
    }
}
