/*
 * Loads the dungeon and floor tables once, at construction, into dictionaries keyed by city id and
 * floor id, and answers the adventure lists from them. A dungeon is listed only when its type
 * matches and it has at least one open floor. updateStatus changes floor rows in place, so counts
 * and opened floors show in every later query.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using fastJSON;

// The dungeon and floor tables (dungeous, subdungeous) and the player's floor states.
public class DungeonsController
{
    public Dictionary<int, Dungeons> DungeonsList = new Dictionary<int, Dungeons>();
    private Dictionary<int, SubDungeons> subDungeonsList = new Dictionary<int, SubDungeons>();

    public DungeonsController()
    {
        foreach (Dungeons d in LoadTable<Dungeons>("dungeous"))
        {
            // A later row with the same city id replaces an earlier one.
            DungeonsList[d.cityid] = d;
        }
        foreach (SubDungeons s in LoadTable<SubDungeons>("subdungeous"))
        {
            subDungeonsList[s.floorid] = s;
        }
    }

    public static List<T> LoadTable<T>(string name)
    {
        List<T> rows = new List<T>();
        // The folder comes from the AssetText preference, with UnPack/AssetText/ as the default.
        // Each line that is not blank and does not start with # is one JSON row, with /( and /)
        // read as braces, so /("cityid":1/) becomes {"cityid":1}.
        TextAsset text = PrefabLoader.unPackLoader(PlayerPrefs.GetString("AssetText", "UnPack/AssetText/") + name) as TextAsset;
        using (StreamReader sr = new StreamReader(new MemoryStream(text.bytes)))
        {
            string line;
            while ((line = sr.ReadLine()) != null)
            {
                if (line.StartsWith("#") || line.Trim().Length == 0)
                    continue;
                rows.Add(JSON.Instance.ToObject<T>(line.Replace("/(", "{").Replace("/)", "}")));
            }
        }
        return rows;
    }

    private List<DungeonsUI> getDungoneList(int type)
    {
        List<DungeonsUI> list = new List<DungeonsUI>();
        foreach (Dungeons d in DungeonsList.Values)
        {
            if (d.type == type && getCommSubDungoneList(d.cityid).Count > 0)
            {
                list.Add(new DungeonsUI(d, type));
            }
        }
        return list;
    }

    public List<DungeonsUI> getCommDungoneList()
    {
        return getDungoneList(0);
    }

    public List<DungeonsUI> getSpecDungoneList()
    {
        return getDungoneList(1);
    }

    public List<DungeonsUI> getCommHeavensDungoneList()
    {
        return getDungoneList(2);
    }

    public List<DungeonsUI> getCommHeroDungoneList()
    {
        return getDungoneList(3);
    }

    // the open floors of a dungeon, in order
    public List<SubDungeons> getCommSubDungoneList(int cityid)
    {
        List<SubDungeons> list = new List<SubDungeons>();
        foreach (SubDungeons s in subDungeonsList.Values)
        {
            // A negative status marks a floor that is not open yet; the list is sorted by floor id
            // because dictionary order is not guaranteed.
            if (s.cityid == cityid && s.status >= 0)
            {
                list.Add(s);
            }
        }
        list.Sort((a, b) => a.floorid.CompareTo(b.floorid));
        return list;
    }

    public void challengeIfSpendStone(int floorid, out int currentcount, out int hightlevelpowercost, out int surestone)
    {
        currentcount = 0;
        // For an unknown floor, or a floor with no stone cost, the high-level power cost stays -1.
        hightlevelpowercost = -1;
        surestone = 0;
        SubDungeons sub;
        if (subDungeonsList.TryGetValue(floorid, out sub))
        {
            currentcount = sub.count;
            surestone = sub.stone;
            if (sub.stone > 0)
            {
                hightlevelpowercost = sub.costPower;
            }
        }
    }

    // 1: entered (counts a challenge), 2: cleared (opens the next floor of the dungeon)
    public void updateStatus(int floorid, int status)
    {
        SubDungeons sub;
        if (!subDungeonsList.TryGetValue(floorid, out sub))
            return;
        if (status == 1)
        {
            sub.count++;
        }
        // The status only rises, so entering a cleared floor leaves it at 2.
        if (sub.status < status)
        {
            sub.status = status;
        }
        if (status == 2)
        {
            // The next floor is the one in the same city with the smallest higher floor id. It
            // opens only if still closed, so clearing 1003 sets 1004 from -1 to 0.
            SubDungeons next = null;
            foreach (SubDungeons s in subDungeonsList.Values)
            {
                if (s.cityid == sub.cityid && s.floorid > floorid && (next == null || s.floorid < next.floorid))
                    next = s;
            }
            if (next != null && next.status < 0)
            {
                next.status = 0;
            }
        }
    }
}
