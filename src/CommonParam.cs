/// <summary>
/// Request parameters that carry only the player id, ur_id.
/// </summary>
public class CommonParam
{
	public int ur_id;

	public CommonParam(int ur_id)
	{
		this.ur_id = ur_id;
	}
}
