// continuous-login reward: status 3 also turns the daily slot on; data: the days logged in, then the reward of each day
public class AddUpResponse : Response
{
	public int[] data;
}
