using System.Collections.Generic;

// The level table (userlevel): the most power a level holds; a level between rows takes the row below.
public class LevelController
{
    private class UserLevel
    {
        public int level;
        public int power;
    }

    private List<UserLevel> levels;

    public LevelController()
    {
        levels = DungeonsController.LoadTable<UserLevel>("userlevel");
    }

    public int getCurrentPower(int level)
    {
        int power = 0;
        foreach (UserLevel ul in levels)
        {
            if (ul.level <= level)
            {
                power = ul.power;
            }
        }
        return power;
    }
}
