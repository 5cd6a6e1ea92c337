using UnityEngine;

// Loads the prefabs kept under Pack/fhjPrefabs/.
public class FhjLoadPrefab
{
    private const string PATH = "Pack/fhjPrefabs/";

    public static GameObject GetPrefab(string name)
    {
        return PrefabLoader.getPrefab(PATH + name, LoadType.GAMEOBJECT) as GameObject;
    }

    // Creates the prefab named after T in the folder path and returns its T.
    public static T GetPrefabClass<T>(string path) where T : Component
    {
        GameObject go = EmptyLoad.CreateObj(PrefabLoader.getPrefab(path + typeof(T).Name, LoadType.GAMEOBJECT));
        return go.GetComponent<T>();
    }
}
