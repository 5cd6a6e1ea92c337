/// <summary>
/// The answer listing the limited-time offers in data.
/// </summary>
public class LimitedTimeResponse : Response
{
	public LimitedTimeBundle[] data;
}
