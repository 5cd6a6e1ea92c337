// The training ground's dungeon list.
public class TALVENOAdventureTJPView : TALVENODungeonsListView
{
    public static TALVENOAdventureTJPView CreateTJPDungeonsListView()
    {
        return Create<TALVENOAdventureTJPView>("Pack/TALVENOAdventureTJPView");
    }

    public void reloadTJPDungeonsListView()
    {
        // Fills the shared list with the training ground's dungeons; the base Create already asked
        // for helpers when the view opened.
        reload(onApplicationLaunched.dungeonsController.getCommHeavensDungoneList());
    }
}
