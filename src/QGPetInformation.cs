/*
 * Shows one pet book entry. The name and stats come from a PetData row, and the description text
 * is set separately through CreateBackground.
 */
using UnityEngine;

// A pet of the pet book: its name, stats and book text.
public class QGPetInformation : MonoBehaviour
{
    [SerializeField]
    private MDSQYText lab_Name;
    [SerializeField]
    private MDSQYText lab_Info;
    [SerializeField]
    private MDSQYText lab_Describe;

    public static QGPetInformation CreatePetInfo()
    {
        GameObject go = Instantiate(PrefabLoader.getPrefab("Pack/QGPetInformation", LoadType.GAMEOBJECT)) as GameObject;
        return go.GetComponent<QGPetInformation>();
    }

    public void updateInfoWithPet(PetData pd, bool showLevel)
    {
        lab_Name.text = pd.name;
        // String 38042 receives hp, atk and star as arguments 0, 1 and 2, in that order.
        lab_Info.text = string.Format(StringsController.GetString(38042), pd.hp, pd.atk, pd.star);
    }

    public void CreateBackground(string describe)
    {
        lab_Describe.text = describe;
    }
}
