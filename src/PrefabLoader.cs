using UnityEngine;

// Loads the tables, prefabs and textures the scripts use from Resources.
public class PrefabLoader
{
    public static Object unPackLoader(string path)
    {
        return Resources.Load(path);
    }

    public static Object getPrefab(string path, LoadType type)
    {
        return Resources.Load(path, type == LoadType.TEXTURE_2D ? typeof(Texture2D) : typeof(GameObject));
    }

    public static Object getCommonPrefab(string path, LoadType type)
    {
        return getPrefab(path, type);
    }
}
