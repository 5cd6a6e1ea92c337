/// <summary>
/// Holds one value, the ur_id passed to its constructor.
/// </summary>
public class ShopMenuParam
{
	public int ur_id;

	public ShopMenuParam(int ur_id)
	{
		this.ur_id = ur_id;
	}
}
