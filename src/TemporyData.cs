/// <summary>
/// A single shared instance, created on the first getInstance call, that carries the
/// hasTryToChanllenge flag.
/// </summary>
public class TemporyData
{
    private static TemporyData instance;

    public bool hasTryToChanllenge;

    public static TemporyData getInstance()
    {
        if (instance == null)
        {
            instance = new TemporyData();
        }
        return instance;
    }
}
