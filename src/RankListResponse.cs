// The ranking: the top players, best first.
public class RankListResponse : Response
{
    public Player[] data;
}
