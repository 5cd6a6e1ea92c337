using System.Collections.Generic;

// The clear teams of the last floors, as the server sent them (GET_FINISHED_SUBDUN_TEAM).
public class ChallengeTeamController
{
    private static ChallengeTeamController instance;
    private Dictionary<int, ChallengeTeam> teams = new Dictionary<int, ChallengeTeam>();

    public static ChallengeTeamController getInstance()
    {
        if (instance == null)
        {
            instance = new ChallengeTeamController();
        }
        return instance;
    }

    // false: not known yet, asked for; the answer stores it (setChallengeTeam) before its handlers run
    public bool getChallengeTeam(int floorid, out ChallengeTeam team)
    {
        if (teams.TryGetValue(floorid, out team))
        {
            return true;
        }
        onApplicationLaunched.networkEngine.httpEngine.sendHttpRequest(RequestFactory.instanceHttpRequest(RequestType.GET_FINISHED_SUBDUN_TEAM, new SubDunTeamParam(onApplicationLaunched.playerController.ur_id, floorid)));
        return false;
    }

    public void setChallengeTeam(int floorid, ChallengeTeam team)
    {
        teams[floorid] = team;
    }
}
