/*
 * One helper row, created per player by the helper list. The row keeps that list so that holding
 * it can report through the list's myHoldHelper.
 */
using UnityEngine;

// A helper in the helper list: the player and the pet lent; holding it (OnHold) shows the pet.
public class TALVENOHelperCell : MonoBehaviour
{
    [SerializeField]
    private MDSQYText lab_Name;
    [SerializeField]
    private MDSQYText lab_Pet;
    [SerializeField]
    private MDSQYText lab_Friend;

    private TALVENOHelperListView list;
    private Player player;

    public static TALVENOHelperCell CreateCell(TALVENOHelperListView list, Player p)
    {
        Object prefab = PrefabLoader.getPrefab("Pack/TALVENOHelperCell", LoadType.GAMEOBJECT);
        TALVENOHelperCell cell = (Object.Instantiate(prefab) as GameObject).GetComponent<TALVENOHelperCell>();
        cell.name = "Helper_" + p.id;
        cell.list = list;
        cell.player = p;
        cell.lab_Name.text = p.name + " " + TALVENO.YEString(16605, p.level);
        Pet pet = onApplicationLaunched.petController.getPetObject(p.assisPet);
        // A player whose assist pet resolves to no pet gets an empty pet label.
        cell.lab_Pet.text = pet == null ? string.Empty : pet.name + " " + TALVENO.YEString(16605, pet.lv);
        // An isFriend value of 2 selects string 16607; any other value selects 16606.
        cell.lab_Friend.text = StringsController.GetString(p.isFriend == 2 ? 16607 : 16606);
        return cell;
    }

    void OnHold()
    {
        // Holding does nothing unless there is a subscriber and the player has a lent pet.
        if (list.myHoldHelper != null && player.assisPet != null)
        {
            list.myHoldHelper(player);
        }
    }
}
