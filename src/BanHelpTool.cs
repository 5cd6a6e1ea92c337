using UnityEngine;

// A screen-wide collider in front of the menu that keeps taps off everything but the guide's target.
public class BanHelpTool : MonoBehaviour
{
    private static BanHelpTool instance;

    public static bool HasInstance
    {
        get { return instance != null; }
    }

    public static BanHelpTool Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = Instantiate(PrefabLoader.getPrefab("Pack/BanHelpTool", LoadType.GAMEOBJECT)) as GameObject;
                go.name = "BanHelpTool";
                instance = go.GetComponent<BanHelpTool>();
            }
            return instance;
        }
    }

    public void Destroy()
    {
        Destroy(gameObject);
        instance = null;
    }
}
