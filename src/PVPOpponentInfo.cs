// The player fought in a PVP battle.
public class PVPOpponentInfo
{
    public int ur_id;
    public string name;
    public int level;
}
