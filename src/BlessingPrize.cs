// the blessing's prize: given or not, and what it gave
public class BlessingPrize
{
    public bool state;
    public string reward;
}
