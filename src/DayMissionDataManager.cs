using System.Collections.Generic;

// The day missions of the table with the states of the server's answer.
public class DayMissionDataManager
{
    public static List<DayMissionData> missions = new List<DayMissionData>();

    public static void TransformData(int[] states)
    {
        missions = DungeonsController.LoadTable<DayMissionData>("DayMission");
        for (int i = 0; i < missions.Count && states != null && i < states.Length; i++)
        {
            missions[i].state = states[i];
        }
    }
}
