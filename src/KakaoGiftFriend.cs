// A gift a Kakao friend sent the player: the sender, the coins and whether it was taken.
public class KakaoGiftFriend
{
	public int ur_id;
	public string nickname;
	public int coin;
	public bool hasGetton;
}
