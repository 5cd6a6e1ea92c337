// the talent reset: stone is what the player has left
public class RemoveGift : Response
{
	public int stone;

	public override void handleResponse()
	{
		if (status != ERROR)
			onApplicationLaunched.playerController.ur_stone = stone;
	}
}
