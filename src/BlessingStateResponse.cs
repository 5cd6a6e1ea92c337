/// <summary>
/// Stores the answer's blessing state and keeps the old one on error.
/// </summary>
public class BlessingStateResponse : Response
{
    public BlessingState data;

    public override void handleResponse()
    {
        if (status != ERROR)
        {
            ExcessDataManager.Instance.blessingState = data;
        }
    }
}
