// the daily blessing: count curr/max of the streak, used today, streak broken
public class BlessingState
{
    public int maxCount;
    public int currCount;
    public int minMaxCount;
    public bool used;
    public bool discontinuous;
}
