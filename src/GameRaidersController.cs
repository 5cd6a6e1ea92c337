/*
 * Builds guide topics from two line-based JSON tables. Each kept row of the topics table becomes a
 * Raiders, then each row of the items table is attached to the topic whose id matches its
 * raidersId. The English and Japanese loaders only choose which launch component's tables feed the
 * shared load step, and the single instance keeps the result in raidersList.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using fastJSON;

// The game guide topics and their items from the raiders tables of the launch component.
public class GameRaidersController
{
    public List<Raiders> raidersList = new List<Raiders>();

    private static GameRaidersController _instance;

    public static GameRaidersController getInstance()
    {
        if (_instance == null)
        {
            _instance = new GameRaidersController();
        }
        return _instance;
    }

    public void loadFromFileEN()
    {
        load(InstanceOnceEN.St_Self.text_Raiders, InstanceOnceEN.St_Self.text_RaidersItem);
    }

    public void loadFromFileJP()
    {
        load(InstanceOnceJP.St_Self.text_Raiders, InstanceOnceJP.St_Self.text_RaidersItem);
    }

    private void load(TextAsset raiders, TextAsset items)
    {
        // Clearing first means a repeated load replaces the topics rather than adding them twice.
        raidersList.Clear();
        foreach (string line in rows(raiders))
        {
            raidersList.Add(JSON.Instance.ToObject<Raiders>(line));
        }
        foreach (string line in rows(items))
        {
            RaidersItem item = JSON.Instance.ToObject<RaidersItem>(line);
            // An item whose raidersId matches no topic is dropped; items are read after all topics
            // so every topic can be found.
            Raiders r = raidersList.Find(x => x.id == item.raidersId);
            if (r != null)
                r.King_Include.Add(item);
        }
    }

    private static List<string> rows(TextAsset text)
    {
        List<string> list = new List<string>();
        using (StreamReader sr = new StreamReader(new MemoryStream(text.bytes)))
        {
            string line;
            while ((line = sr.ReadLine()) != null)
            {
                // Lines starting with # and blank lines are skipped, and the markers /( and /)
                // become braces, so a row written as /("id":1/) parses as {"id":1}.
                if (!line.StartsWith("#") && line.Trim().Length > 0)
                    list.Add(line.Replace("/(", "{").Replace("/)", "}"));
            }
        }
        return list;
    }
}
