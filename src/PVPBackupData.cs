// What the PVP screen keeps of a battle while the battle scene runs: opponent, battle id, type and the points at stake.
public class PVPBackupData
{
    public PVPOpponentInfo info;
    public int battleID;
    public EPVPBattleType type;
    public int win;
    public int lose;
}
