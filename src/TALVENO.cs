using System.Collections.Generic;
using UnityEngine;

// Logging and the text and prefab helpers of the views; ids and names are plain keys.
public class TALVENO
{
    public static void Log(string message)
    {
        Debug.Log(message);
    }

    public static void LogWarning(string message)
    {
        Debug.LogWarning(message);
    }

    // The text of id with {0}, {1}... filled from args.
    public static string YEString(int id, params object[] args)
    {
        return string.Format(StringsController.GetString(id), args);
    }

    // Alert texts: an int is a string id, anything else is the text itself.
    public static List<string> YEStrings(params object[] items)
    {
        List<string> list = new List<string>();
        foreach (object item in items)
        {
            list.Add(item is int ? StringsController.GetString((int)item) : item.ToString());
        }
        return list;
    }

    public static string Replace(int id, object value)
    {
        return string.Format(StringsController.GetString(id), value);
    }

    public static Object YEObject(string name)
    {
        return PrefabLoader.getPrefab("Pack/" + name, LoadType.GAMEOBJECT);
    }
}
