// Stand-in for GameAnalytics (GA.API.Business): records and prints each event.
using System.Collections.Generic;

public class GA
{
    public static class API
    {
        public static readonly GA_Business Business = new GA_Business();
    }
}

public class GA_Business
{
    public readonly List<string> Events = new List<string>();

    public void NewEvent(string eventName, string currency, int amount)
    {
        string e = eventName + " " + currency + " " + amount;
        lock (Events) Events.Add(e);
        UnityEngine.Debug.Log("[GA] Business " + e);
    }
}
