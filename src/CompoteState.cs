using System;

// the timed gift: one ready now, another to come at overTime (time: its seconds from the answer)
public class CompoteState
{
    public bool hasPrize;
    public bool hasNext;
    public int time;
    [NonSerialized]
    public DateTime overTime;
}
