using UnityEngine;

// The entries after a dungeon's floors: the clear teams (its text set) and the adventure ranking.
public class AdventureItem : MonoBehaviour
{
    [SerializeField]
    private MDSQYText lab_Text;

    public static AdventureItem Create()
    {
        Object prefab = PrefabLoader.getPrefab("Pack/AdventureItem", LoadType.GAMEOBJECT);
        AdventureItem item = (Object.Instantiate(prefab) as GameObject).GetComponent<AdventureItem>();
        item.lab_Text.text = StringsController.GetString(2065);
        return item;
    }

    public void SetText(string text)
    {
        lab_Text.text = text;
    }
}
