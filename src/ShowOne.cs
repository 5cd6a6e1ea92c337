/*
 * Holds at most one shown object per SHOW_TYPE, in a two-slot array on a ShowOne object created on
 * first access. GenerateEnemy replaces the SHOW_ONE slot with an empty child named after the pet
 * number.
 */
using UnityEngine;

// Shows a pet's model on the menu (SHOW_ONE); part 1 also clears the slot of one just won (LOTTERY).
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

    public void GenerateEnemy(int petNum)
    {
        Delete(SHOW_TYPE.SHOW_ONE);
        GameObject go = new GameObject("ShowPet_" + petNum);
        go.transform.parent = transform;
        shown[(int)SHOW_TYPE.SHOW_ONE] = go;
    }

    public void DeleteShowOne()
    {
        Delete(SHOW_TYPE.SHOW_ONE);
    }

    private void Delete(SHOW_TYPE type)
    {
        // Clearing an empty slot does nothing.
        if (shown[(int)type] != null)
        {
            Destroy(shown[(int)type]);
            shown[(int)type] = null;
        }
    }

    /// <summary>
    /// Static, so callers can clear a slot without creating the ShowOne object when none exists.
    /// </summary>
    public static void DeleteShowPet(SHOW_TYPE type)
    {
        if (instance != null)
        {
            instance.Delete(type);
        }
    }
}
