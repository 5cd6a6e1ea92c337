/*
 * Shows one guide item's content and gives its title to whoever builds the title bar.
 */
using UnityEngine;

// One item of "how to get strong".
public class SQYGRStrongItemView : MonoBehaviour
{
    [SerializeField]
    private MDSQYText lab_Content;

    private RaidersItem item;

    public static SQYGRStrongItemView CreateStrongItemView()
    {
        GameObject go = Instantiate(PrefabLoader.getPrefab("Pack/SQYGRStrongItemView", LoadType.GAMEOBJECT)) as GameObject;
        return go.GetComponent<SQYGRStrongItemView>();
    }

    public void FreshUIWithRaiderItem(RaidersItem ri)
    {
        // The item is kept so that TitleName can read its title later.
        item = ri;
        lab_Content.text = ri.content;
    }

    public string TitleName()
    {
        // Works only after FreshUIWithRaiderItem has set the item; before that, item is null.
        return item.title;
    }
}
