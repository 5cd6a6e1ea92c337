// Stand-in for the Apsalar analytics SDK: records and prints each event.
using System.Collections.Generic;

public class Apsalar
{
    public static readonly List<string> Events = new List<string>();

    public static void SendEvent(string name)
    {
        lock (Events) Events.Add(name);
        UnityEngine.Debug.Log("[Apsalar] " + name);
    }
}
