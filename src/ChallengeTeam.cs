// The players (with the pet they led) who cleared a floor.
public class ChallengeTeam
{
    public Player[] players;
}
