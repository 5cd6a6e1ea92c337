public class GetFinishedSubDunTeamResponse : Response
{
	public ChallengeTeam data;

	// stores the clear team of the asked floor before the handlers look it up
	public override void handleResponse()
	{
		if (status != ERROR)
			ChallengeTeamController.getInstance().setChallengeTeam(((SubDunTeamParam)request.param).floorid, data);
	}
}
