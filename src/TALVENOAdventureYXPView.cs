// The hero ground's dungeon list.
public class TALVENOAdventureYXPView : TALVENODungeonsListView
{
    public static TALVENOAdventureYXPView CreateYXPDungeonsListView()
    {
        // Uses the base Create, which also hooks taps to OnTapIndex and asks for the helper list.
        return Create<TALVENOAdventureYXPView>("Pack/TALVENOAdventureYXPView");
    }

    public void reloadYXPDungeonsListView()
    {
        reload(onApplicationLaunched.dungeonsController.getCommHeroDungoneList());
    }
}
