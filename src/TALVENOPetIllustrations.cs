/*
 * Builds the pet book. reloadPetIllustrations reads the pet table, and the PetInfo table keyed by
 * pet number, then fills the scroll list with one text cell per pet in table order. The factory
 * wires the list's tap callback to OnTapIndex, so a tap index points straight back into pets. A
 * pet with no page gets an empty page with its number before the event fires.
 */
using UnityEngine;
using System.Collections.Generic;

// The pet book: every pet of the pet table; a tap hands on the pet with its book page.
public class TALVENOPetIllustrations : MonoBehaviour
{
    public delegate void SelectPetWithPetData(PetData pData, PetIllustrationsData petIttd);
    public event SelectPetWithPetData mySelectPetWithPetData;

    [SerializeField]
    private ScrollList petList;

    private List<PetData> pets = new List<PetData>();
    /// <summary>
    /// Keyed by pet number. If PetInfo repeats a number, the later row wins, because the indexer
    /// overwrites the earlier one.
    /// </summary>
    private Dictionary<int, PetIllustrationsData> pages = new Dictionary<int, PetIllustrationsData>();

    public static TALVENOPetIllustrations CreataPetIllustrationsView()
    {
        GameObject go = Instantiate(PrefabLoader.getPrefab("Pack/TALVENOPetIllustrations", LoadType.GAMEOBJECT)) as GameObject;
        TALVENOPetIllustrations v = go.GetComponent<TALVENOPetIllustrations>();
        v.petList.myOnTapDeletate += v.OnTapIndex;
        return v;
    }

    public void reloadPetIllustrations()
    {
        pets = DungeonsController.LoadTable<PetData>("petData");
        pages.Clear();
        foreach (PetIllustrationsData d in DungeonsController.LoadTable<PetIllustrationsData>("PetInfo"))
        {
            pages[d.number] = d;
        }
        petList.AllReset();
        for (int i = 0; i < pets.Count; i++)
        {
            GameObject cell = new GameObject("pet" + pets[i].number);
            cell.AddComponent<MDSQYText>().text = pets[i].name;
            // Cell i takes the list's slot i, and OnTapIndex relies on that cell standing for
            // pets[i].
            cell.transform.position = petList.GetPos(i);
            petList.AddScrollItem(cell);
        }
        petList.UpdateHeight(true);
    }

    private void OnTapIndex(int index)
    {
        PetIllustrationsData page;
        if (!pages.TryGetValue(pets[index].number, out page))
        {
            page = new PetIllustrationsData();
            page.number = pets[index].number;
            page.describe = string.Empty;
        }
        // With no subscriber, a tap only builds the page and nothing else happens.
        if (mySelectPetWithPetData != null)
        {
            mySelectPetWithPetData(pets[index], page);
        }
    }
}
