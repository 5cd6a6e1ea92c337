// Stand-in for the Adjust tracking SDK: records and prints each event.
using System.Collections.Generic;

public class Adjust
{
    public static readonly List<string> Events = new List<string>();

    /// <summary>
    /// The parameters are dropped here, whereas the real SDK sends them with the event.
    /// </summary>
    public static void trackEvent(string eventToken, Dictionary<string, string> parameters = null)
    {
        Record("trackEvent " + eventToken);
    }

    public static void trackRevenue(double cents, string eventToken = null, Dictionary<string, string> parameters = null)
    {
        Record("trackRevenue " + cents + " " + eventToken);
    }

    private static void Record(string e)
    {
        lock (Events) Events.Add(e);
        UnityEngine.Debug.Log("[Adjust] " + e);
    }
}
