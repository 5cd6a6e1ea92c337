// a day of the monthly reward; rewarded is "true" once taken today
public class MonthlyReward
{
	public int day;
	public int stone;
	public string rewarded;
}
