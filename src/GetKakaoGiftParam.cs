// fr_id: the friend whose gift is taken; is_all == 1 takes every gift
public class GetKakaoGiftParam
{
	public int ur_id;
	public int fr_id;
	public int is_all;
}
