public class FriendParam
{
	public int ur_id;
	public int fr_id;

	public FriendParam(int ur_id, int fr_id)
	{
		this.ur_id = ur_id;
		this.fr_id = fr_id;
	}
}
