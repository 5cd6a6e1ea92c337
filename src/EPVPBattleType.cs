// Which kind of PVP battle was fought: each reports its result to its own request.
public enum EPVPBattleType
{
    Normal,
    Friend,
    Revenge,
}
