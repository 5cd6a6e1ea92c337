// What the guide's arrow points at (the active object of that name), in the guide's order.
public enum GUIDE_TARGET
{
    GT_CommonDungeon,
    GT_FightWin,
}
