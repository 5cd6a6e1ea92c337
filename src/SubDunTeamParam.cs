// asks for the teams that cleared a floor
public class SubDunTeamParam
{
    public int ur_id;
    public int floorid;

    public SubDunTeamParam(int ur_id, int floorid)
    {
        this.ur_id = ur_id;
        this.floorid = floorid;
    }
}
