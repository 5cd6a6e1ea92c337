// what a won battle gives
public class WinBattle
{
	public int exp;
	public int coin;
}
