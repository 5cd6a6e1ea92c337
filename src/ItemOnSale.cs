/// <summary>
/// A shop entry; setTapJoy marks it as a TapJoy offer by setting both the flag and type t to 1.
/// </summary>
public class ItemOnSale
{
    public int id;
    public string pid;
    // 0 normal, 1 TapJoy, 2 first buy
    public int t;
    public int times;
    public int s;
    // 0 normal, 1 hot, 2 new
    public int sts;
    public int cnt;
    public int stone;
    public float rate;
    public float m;
    public bool mIsTapJoy;

    public void setTapJoy()
    {
        mIsTapJoy = true;
        t = 1;
    }
}
