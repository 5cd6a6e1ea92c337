/// <summary>
/// The answer listing each day of the monthly reward in data.
/// </summary>
public class MonthlyRewardResponse : Response
{
	public MonthlyReward[] data;
}
