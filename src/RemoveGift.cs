// the talent reset: stone is what the player has left; the spent talent points come back
public class RemoveGift : Response
{
	public int stone;

	public override void handleResponse()
	{
		if (status == ERROR)
			return;
		PlayerController player = onApplicationLaunched.playerController;
		player.ur_stone = stone;
		player.totalGiftPoint += player.giftController.getTotalGiftPoint();
		player.giftController.learnedGift.Clear();
	}
}
