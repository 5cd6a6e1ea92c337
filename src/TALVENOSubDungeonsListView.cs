using UnityEngine;

// The floors of a dungeon; part 1 fills its list.
public class TALVENOSubDungeonsListView : MonoBehaviour
{
    public ScrollList mSubDungeonsList;

    public static TALVENOSubDungeonsListView CreatSubDungeonsList()
    {
        Object prefab = PrefabLoader.getPrefab("Pack/TALVENOSubDungeonsListView", LoadType.GAMEOBJECT);
        GameObject obj = Object.Instantiate(prefab) as GameObject;
        return obj.GetComponent<TALVENOSubDungeonsListView>();
    }
}
