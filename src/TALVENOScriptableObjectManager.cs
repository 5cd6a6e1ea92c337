using UnityEngine;

// The menu scene's holder of shared assets; destroyed before a battle is loaded.
public class TALVENOScriptableObjectManager : MonoBehaviour
{
    private static TALVENOScriptableObjectManager instance;

    public static TALVENOScriptableObjectManager sctabObjManagerInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("TALVENOScriptableObjectManager").AddComponent<TALVENOScriptableObjectManager>();
            }
            return instance;
        }
    }
}
