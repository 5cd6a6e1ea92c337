public class GetFinishedSubDunTeamResponse : Response
{
}
