// An item of a guide topic (raiders_item table); raidersId is the topic's id.
public class RaidersItem
{
    public int id;
    public int raidersId;
    public string title;
    public string content;
}
