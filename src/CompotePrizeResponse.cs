public class CompotePrizeResponse : Response
{
    public CompotePrize data;

    public override void handleResponse()
    {
        ExcessDataManager.Instance.compotePrize = status != ERROR ? data : null;
        if (status != ERROR)
        {
            // the ready gift is taken; a next one keeps its countdown
            ExcessDataManager.Instance.compoteState.hasPrize = false;
        }
    }
}
