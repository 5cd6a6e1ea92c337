/// <summary>
/// Carries a PVP base-info answer using only Response's own fields.
/// </summary>
public class PvpBaseInfoResponse : Response
{
}
