// Stand-in for the MAT (tutorial) tracking loader: records and prints each event.
using System.Collections.Generic;

public class ZenrerixMATLoader
{
    public static readonly List<string> Events = new List<string>();

    public static void completeTutorialMAT()
    {
        lock (Events) Events.Add("completeTutorialMAT");
        UnityEngine.Debug.Log("[MAT] completeTutorialMAT");
    }
}
