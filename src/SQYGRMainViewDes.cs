/*
 * Creates the main view guide page and fills it with string 38030.
 */
using UnityEngine;

// The guide topic that explains the main view.
public class SQYGRMainViewDes : MonoBehaviour
{
    [SerializeField]
    private MDSQYText lab_Content;

    public static SQYGRMainViewDes CreateGRMainView()
    {
        GameObject go = Instantiate(PrefabLoader.getPrefab("Pack/SQYGRMainViewDes", LoadType.GAMEOBJECT)) as GameObject;
        SQYGRMainViewDes v = go.GetComponent<SQYGRMainViewDes>();
        // The text is set right after instantiation, so the caller gets a filled view.
        v.lab_Content.text = StringsController.GetString(38030);
        return v;
    }
}
