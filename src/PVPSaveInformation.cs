// Survives the trip to the battle scene: the PVP battle being fought.
public class PVPSaveInformation
{
    private static PVPSaveInformation instance;
    public PVPBackupData backup;

    public static PVPSaveInformation Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PVPSaveInformation();
            }
            return instance;
        }
    }
}
