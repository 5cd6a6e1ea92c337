using System.Collections.Generic;

// The strings table the EN and JP string controllers fill; every shown text is looked up here.
public class StringsController
{
    private static Dictionary<int, Strings> strings = new Dictionary<int, Strings>();

    public static int SetString(int id, Strings str)
    {
        strings[id] = str;
        return strings.Count;
    }

    // An unknown id gives an empty text.
    public static string GetString(int id)
    {
        Strings str;
        return strings.TryGetValue(id, out str) ? str.txt : string.Empty;
    }
}
