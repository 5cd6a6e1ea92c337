/*
 * Builds the add-friend alert from its prefab and fills its texts from a Player: the content names
 * the player, and the pet line shows the helper pet's name and level.
 */
using UnityEngine;

// After a won adventure: add the helper, a new face, as a friend (OK) or not (cancel).
public class TALVENOAddFriendView : MDBaseAlertView
{
    [SerializeField]
    private MDSQYText lab_Content;
    [SerializeField]
    private MDSQYText lab_Pet;
    [SerializeField]
    private MDSQYText lab_OK;
    [SerializeField]
    private MDSQYText lab_Cancel;

    public static TALVENOAddFriendView CreateFriendView()
    {
        Object prefab = PrefabLoader.getPrefab("Pack/TALVENOAddFriendView", LoadType.GAMEOBJECT);
        return (Object.Instantiate(prefab) as GameObject).GetComponent<TALVENOAddFriendView>();
    }

    public void UpdataUIWithPlayer(Player p)
    {
        lab_Content.text = TALVENO.YEString(16628, p.name);
        Pet pet = onApplicationLaunched.petController.getPetObject(p.assisPet);
        // If the pet controller finds no pet for assisPet, the pet line stays empty.
        lab_Pet.text = pet == null ? string.Empty : pet.name + " " + TALVENO.YEString(16605, pet.lv);
        lab_OK.text = StringsController.GetString(16629);
        lab_Cancel.text = StringsController.GetString(1059);
    }
}
