using UnityEngine;

// The floors of a dungeon; part 1 fills its list. Opening it asks for fresh helpers.
public class TALVENOSubDungeonsListView : MonoBehaviour
{
    public ScrollList mSubDungeonsList;

    public static TALVENOSubDungeonsListView CreatSubDungeonsList()
    {
        Object prefab = PrefabLoader.getPrefab("Pack/TALVENOSubDungeonsListView", LoadType.GAMEOBJECT);
        GameObject obj = Object.Instantiate(prefab) as GameObject;
        onApplicationLaunched.playerController.assistantCtrl.requestAssistantList();
        return obj.GetComponent<TALVENOSubDungeonsListView>();
    }
}
