// The player's local choices kept with the player: battle type (0 normal, 1 tech), adventure type, battles won, the team extended.
public class UserPrefs
{
    public int battleType;
    public int adventureType;
    public int battleCount;
    public bool extendedTeam;
}
