// The server's answer to GET_ASSISTANT_LIST: the players who may help in an adventure.
public class AssistantListResponse : Response
{
    public Player[] data;
}
