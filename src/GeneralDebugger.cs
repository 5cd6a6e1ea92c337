using UnityEngine;

// Debug output of the game's loaders and views.
public class GeneralDebugger
{
    public static void ConsoleDebug(string message)
    {
        Debug.Log(message);
    }
}
