using UnityEngine;

// Shows a pet's model on the menu: one looked at (SHOW_ONE) or one just won (LOTTERY).
public class ShowOne : MonoBehaviour
{
    public enum SHOW_TYPE
    {
        SHOW_ONE,
        LOTTERY,
    }

    private static ShowOne instance;
    private GameObject[] shown = new GameObject[2];

    public static ShowOne soInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("ShowOne").AddComponent<ShowOne>();
            }
            return instance;
        }
    }

    public GameObject ShowPet(SHOW_TYPE type, int petNum)
    {
        Delete(type);
        GameObject go = new GameObject("ShowPet_" + petNum);
        go.transform.parent = transform;
        shown[(int)type] = go;
        return go;
    }

    public void GenerateEnemy(int petNum)
    {
        ShowPet(SHOW_TYPE.SHOW_ONE, petNum);
    }

    public void DeleteShowOne()
    {
        Delete(SHOW_TYPE.SHOW_ONE);
    }

    private void Delete(SHOW_TYPE type)
    {
        if (shown[(int)type] != null)
        {
            Destroy(shown[(int)type]);
            shown[(int)type] = null;
        }
    }

    public static void DeleteShowPet(SHOW_TYPE type)
    {
        if (instance != null)
        {
            instance.Delete(type);
        }
    }
}
