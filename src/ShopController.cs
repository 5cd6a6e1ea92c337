// the shop's state kept for the session
public class ShopController
{
    public LimitedTimeBundle mLimitedTimeBundle;
}
