// A PVP battle's result as the result page shows it.
public class PVPCalcData
{
    public bool win;
    public PVPOpponentInfo info;
    public EPVPBattleType type;
    public int winInfo;
    public int loseInfo;
}
