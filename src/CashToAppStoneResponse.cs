/// <summary>
/// A response type with no fields beyond those of Response.
/// </summary>
public class CashToAppStoneResponse : Response
{
}
