// a won battle's answer: the exp and coins it gave and the player's level after it
public class WinBattleReponse : Response
{
	public WinBattle[] data;
	public int avgBead;

	public override void handleResponse()
	{
		if (status == ERROR)
			return;
		PlayerController player = onApplicationLaunched.playerController;
		player.ur_exp += data[0].exp;
		player.ur_coin += data[0].coin;
		player.ur_level = data[0].level;
	}
}
