public class OnSale
{
    private static OnSale instance;

    public static OnSale getInstance()
    {
        if (instance == null)
        {
            instance = new OnSale();
        }
        return instance;
    }

    public bool show;
    public int showTimes;

    // the sale is bought: it counts down and shows no more
    public void stopCounting()
    {
        show = false;
    }
}
