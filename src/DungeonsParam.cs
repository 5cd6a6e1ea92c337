// enter (type: 0 normal, 1 limited-time) and complete / quick-win (helper, isFriend, adventure) of a floor
public class DungeonsParam
{
	public int ur_id;
	public int floorid;
	public int cityid;
	public int type;
	public int helperId;
	public int isFriend;

	public DungeonsParam(int ur_id, SubDungeons sub, int type, int helperId, int isFriend)
	{
		this.ur_id = ur_id;
		floorid = sub.floorid;
		cityid = sub.cityid;
		this.type = type;
		this.helperId = helperId;
		this.isFriend = isFriend;
	}
}
