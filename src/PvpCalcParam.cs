// the opponent's ur_id, the battle id and 1 for a win
public class PvpCalcParam
{
	public int ur_id;
	public int[] result;

	public PvpCalcParam(int ur_id, int[] result)
	{
		this.ur_id = ur_id;
		this.result = result;
	}
}
