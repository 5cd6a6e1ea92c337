public class GamblingParam
{
	public int ur_id;
	public string type;

	public GamblingParam(int ur_id, string type)
	{
		this.ur_id = ur_id;
		this.type = type;
	}
}
