/// <summary>
/// Stores the prize, or an empty one on error; a given prize marks today's blessing used and adds
/// one to the streak when the state is loaded.
/// </summary>
public class BlessingPrizeResponse : Response
{
    public BlessingPrize data;

    public override void handleResponse()
    {
        BlessingPrize prize = status != ERROR ? data : new BlessingPrize();
        ExcessDataManager.Instance.blessingPrize = prize;
        BlessingState state = ExcessDataManager.Instance.blessingState;
        if (prize.state && state != null)
        {
            // today's blessing is taken: one more in the streak
            state.used = true;
            state.currCount++;
        }
    }
}
