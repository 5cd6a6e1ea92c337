using System.Collections.Generic;

// A game guide topic (raider table): KingID 1 the main view guide, 2 how to get strong with its items.
public class Raiders
{
    public int id;
    public int KingID;
    public string King_Title;
    public List<RaidersItem> King_Include = new List<RaidersItem>();
}
