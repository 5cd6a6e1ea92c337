// a game server row of Resources/Settings/servers.txt
public class PartitionServer
{
	public string id;
	public string name;
	public string cb;      // pay callback of the 9377 platform
	public string address; // host:port
}
