/// <summary>
/// Returns the part after the last '/', or the whole string when there is none.
/// </summary>
public class GameUtils
{
    public static string getFileName(string url)
    {
        return url.Substring(url.LastIndexOf('/') + 1);
    }
}
