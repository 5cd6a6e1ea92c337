// A dungeon as one of the adventure lists shows it.
public class DungeonsUI
{
    public Dungeons dungeons;
    public int type;            // the list: 0 normal, 1 limited-time, 2 training ground, 3 hero ground
    public float factor;

    public DungeonsUI(Dungeons d, int listType)
    {
        dungeons = d;
        type = listType;
        factor = d.factor;
    }
}
