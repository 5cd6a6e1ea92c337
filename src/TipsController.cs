/*
 * Collects tips in a static list. loadFromFileEN reads the English tips text asset line by line.
 * It skips blank lines and lines that start with #, and parses every other line as one JSON Tips
 * object.
 */
using System.Collections.Generic;
using System.IO;
using fastJSON;

// The tips store the EN and JP tip controllers feed.
public class TipsController
{
    /// <summary>
    /// Entries are only ever appended, so loading a second time adds every tip again.
    /// </summary>
    public static List<Tips> allTips = new List<Tips>();

    private static TipsController _tips;

    public static TipsController getInstance()
    {
        if (_tips == null)
        {
            _tips = new TipsController();
        }
        return _tips;
    }

    public static void setTips(Tips tips)
    {
        allTips.Add(tips);
    }

    public void loadFromFileEN()
    {
        GeneralDebugger.ConsoleDebug("Load Tips data here..");
        using (StreamReader sr = new StreamReader(new MemoryStream(InstanceOnceEN.St_Self.text_Tips.bytes)))
        {
            string line;
            while ((line = sr.ReadLine()) != null)
            {
                if (line.StartsWith("#") || line.Trim().Length == 0)
                    continue;
                setTips(JSON.Instance.ToObject<Tips>(line));
            }
        }
    }
}
