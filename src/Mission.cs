/*
 * Instantiates the menu prefab under a parent, sets both button labels from the string table, and
 * relays each button press as an index through myOnClickIndex. A press with no listener does
 * nothing. DeleteMe destroys the whole menu object.
 */
using UnityEngine;

// The mission menu: its two buttons open the mission list (0) and the secret mission (1).
public class Mission : MonoBehaviour
{
    public delegate void OnClickIndex(int index);
    public event OnClickIndex myOnClickIndex;

    [SerializeField]
    private MDSQYText lab_Mission;
    [SerializeField]
    private MDSQYText lab_Secret;

    public static Mission Create(GameObject parent)
    {
        GameObject go = Instantiate(PrefabLoader.getPrefab("Pack/Mission", LoadType.GAMEOBJECT)) as GameObject;
        go.transform.parent = parent.transform;
        Mission m = go.GetComponent<Mission>();
        m.lab_Mission.text = StringsController.GetString(1223);
        m.lab_Secret.text = StringsController.GetString(2060);
        return m;
    }

    public GameObject GetObj()
    {
        return gameObject;
    }

    public void DeleteMe()
    {
        Destroy(gameObject);
    }

    private void OnBtnMission()
    {
        click(0);
    }

    private void OnBtnSecret()
    {
        click(1);
    }

    private void click(int index)
    {
        if (myOnClickIndex != null)
        {
            myOnClickIndex(index);
        }
    }
}
