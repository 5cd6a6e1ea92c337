// A day mission (DayMission table) with its state today: 0 open, 1 done, 2 rewarded.
public class DayMissionData
{
    public int id;
    public string name;
    public int state;
}
