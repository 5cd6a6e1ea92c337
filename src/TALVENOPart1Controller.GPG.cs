using System.Collections.Generic;

// Part 1's Google Play side: each time the part starts, the cleared achievements and the level leaderboard go to the device.
public partial class TALVENOPart1Controller
{
    void Start()
    {
        updateGoogleGameAchievements();
        updateGoogleGamePlayerProfile();
    }

    // every dungeon of the list has all its floors cleared, its last floor among them
    private static bool doCheckAchievementDone(int[] cityIds)
    {
        DungeonsController ctrl = onApplicationLaunched.dungeonsController;
        foreach (int id in cityIds)
        {
            Dungeons d;
            if (!ctrl.DungeonsList.TryGetValue(id, out d) || d.lastfloorid == null || d.lastfloorid.Length == 0)
            {
                return false;
            }
            int last = d.lastfloorid[d.lastfloorid.Length - 1];
            List<SubDungeons> floors = ctrl.getCommSubDungoneList(id);
            if (!floors.Exists(s => s.floorid == last) || !floors.TrueForAll(s => s.status == 2))
            {
                return false;
            }
        }
        return true;
    }
}
