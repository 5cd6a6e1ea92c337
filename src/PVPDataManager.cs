// The PVP data of a visit to the PVP screen: the result of the battle just fought and whether it was the guide's battle.
public class PVPDataManager
{
    private static PVPDataManager instance;

    public PVPCalcData calcInfo;
    public bool IsPvPHelp;

    public static PVPDataManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PVPDataManager();
            }
            return instance;
        }
    }

    // a fresh visit, before the base-info request
    public static void Init()
    {
        instance = new PVPDataManager();
    }

    // the guide's battle ends here, without the server
    public static void RequestPVPFinish()
    {
        Instance.IsPvPHelp = false;
        PVPSaveInformation.Instance.backup = null;
    }
}
