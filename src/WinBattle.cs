// what a won battle gives, and the player's level after it
public class WinBattle
{
	public int exp;
	public int coin;
	public int level;
}
