/// <summary>
/// A response whose data is a plain array of integers.
/// </summary>
public class CommonResponse : Response
{
	public int[] data;
}
