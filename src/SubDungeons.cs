// A floor row of the floor table, with the player's state of it.
public class SubDungeons
{
    public int floorid;
    public int cityid;
    public string floorname;
    public int costPower;
    public int waves;
    public int status = -1;     // -1 locked, 0 new, 1 tried, 2 cleared
    public int stone;           // stones a challenge costs
    public int count;           // challenges today
}
