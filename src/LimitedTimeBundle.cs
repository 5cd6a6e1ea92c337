// a limited-time offer: product id, stones and the end time (DateTime text)
public class LimitedTimeBundle
{
	public string pid;
	public int stone;
	public string eTime;
}
