/// <summary>
/// The answer to a limited-time purchase; it adds no fields to Response.
/// </summary>
public class LimitedTimePurchaseResponse : Response
{
}
