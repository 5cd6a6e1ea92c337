/*
 * Shows one pet's name, level, HP and attack, formatting the numbers through TALVENO.YEString with
 * fixed string ids. CreatePetInfo instantiates the prefab and returns its component. The GS label
 * is set only by ShowPetInfo, so calling updateInfoWithPet alone leaves that label as the prefab
 * had it.
 */
using UnityEngine;

// The details of a pet (a helper's, or one just won).
public class TALVENOPetInformation : MonoBehaviour
{
    [SerializeField]
    private MDSQYText lab_Name;
    [SerializeField]
    private MDSQYText lab_Level;
    [SerializeField]
    private MDSQYText lab_Hp;
    [SerializeField]
    private MDSQYText lab_Atk;
    [SerializeField]
    private MDSQYText lab_Gs;

    public static TALVENOPetInformation CreatePetInfo()
    {
        Object prefab = PrefabLoader.getPrefab("Pack/TALVENOPetInformation", LoadType.GAMEOBJECT);
        GameObject obj = Object.Instantiate(prefab) as GameObject;
        return obj.GetComponent<TALVENOPetInformation>();
    }

    public void updateInfoWithPet(Pet pet)
    {
        lab_Name.text = pet.name;
        lab_Level.text = TALVENO.YEString(16605, pet.lv);
        lab_Hp.text = TALVENO.YEString(16609, pet.data.hp);
        lab_Atk.text = TALVENO.YEString(16610, pet.data.atk);
    }

    public void ShowPetInfo(int gs)
    {
        lab_Gs.text = TALVENO.YEString(16611, gs);
    }
}
