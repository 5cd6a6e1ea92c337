/// <summary>
/// Carries a PVP result answer using only Response's own fields.
/// </summary>
public class PvpCalcInfoResponse : Response
{
}
