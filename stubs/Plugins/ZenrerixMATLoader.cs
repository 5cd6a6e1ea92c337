// Stand-in for the MAT (tutorial) tracking loader: prints each event.

public class ZenrerixMATLoader
{
    public static void completeTutorialMAT()
    {
        UnityEngine.Debug.Log("[MAT] completeTutorialMAT");
    }
}
