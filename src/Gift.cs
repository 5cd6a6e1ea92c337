// A row of the gift (talent) table: its name's string id, highest level and points per level.
public class Gift
{
	public int id;
	public int name;
	public int maxLv;
	public int point;
}
