// The limited-time dungeon list.
public class TALVENODungeonsTimeListView : TALVENODungeonsListView
{
    public static TALVENODungeonsTimeListView CreateTimeDungeonsListView()
    {
        return Create<TALVENODungeonsTimeListView>("Pack/TALVENODungeonsTimeListView");
    }

    /// <summary>
    /// As an override, reloadDungeonsListView on this view loads the limited-time list.
    /// </summary>
    public override void reloadDungeonsListView()
    {
        reload(onApplicationLaunched.dungeonsController.getSpecDungoneList());
    }
}
