public class WinBattleReponse : Response
{
	public WinBattle[] data;
	public int avgBead;
}
