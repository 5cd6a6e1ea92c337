// Stamina recovery: one point every POWER_SECONDS up to the level's most power.
public class TimerController
{
    private const int POWER_SECONDS = 300;

    // Seconds until the player's stamina is full.
    public int getFullPowerTiming()
    {
        PlayerController p = onApplicationLaunched.playerController;
        int missing = p.levelController.getCurrentPower(p.ur_level) - p.ur_power;
        return missing > 0 ? missing * POWER_SECONDS : 0;
    }
}
