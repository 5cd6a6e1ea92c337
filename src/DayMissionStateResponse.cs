// data: the state of each day mission, in table order
public class DayMissionStateResponse : Response
{
	public int[] data;
}
