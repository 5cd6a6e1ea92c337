// Battle flags that outlive the battle scene: g_B_UseBall is set while an adventure battle is played.
public class BanBattle
{
    public static bool g_B_UseBall;
}
