// A dungeon (city) row of the dungeon table.
public class Dungeons
{
    public int cityid;
    public string cityname;
    public int cityType;
    public int type;            // 0 normal, 1 limited-time, 2 training ground, 3 hero ground, 911 trial
    public int[] lastfloorid;
    public float factor = 1f;   // power factor of a limited-time dungeon
}
