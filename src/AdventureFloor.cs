// A row of the AdventureBoss / AdventureCommon tables: a floor of a dungeon that has an adventure ranking.
public class AdventureFloor
{
    public int cityid;
    public string floorName;
}
