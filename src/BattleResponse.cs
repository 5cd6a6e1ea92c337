/// <summary>
/// A response type that adds no fields to Response.
/// </summary>
public class BattleResponse : Response
{
}
