using UnityEngine;

// Scene loading that remembers the scene loaded, and creating objects from loaded prefabs.
public class EmptyLoad
{
    public static string str_LoadedLevelName = string.Empty;

    public static void Load(string levelName)
    {
        str_LoadedLevelName = levelName;
        Application.LoadLevel(levelName);
    }

    public static GameObject CreateObj(Object prefab)
    {
        return Object.Instantiate(prefab) as GameObject;
    }
}
