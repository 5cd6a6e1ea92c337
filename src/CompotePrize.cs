// the timed gift's prize
public class CompotePrize
{
    public string reward;
}
