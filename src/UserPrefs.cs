// The player's local choices kept with the player: battle type (0 normal, 1 tech), adventure type, battles won.
public class UserPrefs
{
    public int battleType;
    public int adventureType;
    public int battleCount;
}
