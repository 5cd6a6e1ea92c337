// the server's lty
public enum EBulletinJumpType
{
    /// <summary>
    /// Values count up from 1, so Other is 13.
    /// </summary>
    Link = 1,
    AdventureDungeon,
    LimitDungeon,
    PetMain,
    PVPRank,
    PVPShop,
    RankMain,
    Shop,
    StoneShop,
    Egg,
    SoulShop,
    Friend,
    Other,
}
