/// <summary>
/// On success it turns the relative seconds into an absolute server time for the next gift, then
/// stores the state.
/// </summary>
public class CompoteStateResponse : Response
{
    public CompoteState data;

    public override void handleResponse()
    {
        if (status != ERROR)
        {
            if (data.hasNext)
            {
                data.overTime = AdjustLocalTime.getServerTimeNow().AddSeconds(data.time);
            }
            ExcessDataManager.Instance.compoteState = data;
        }
    }
}
