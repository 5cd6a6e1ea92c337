/*
 * Calls methods of the running Unity Android activity by name through JNI, looking up
 * UnityPlayer.currentActivity afresh on each call.
 */
using UnityEngine;

// calls into the game's Android activity
public class Android_Native_Interface
{
    private static AndroidJavaObject Activity()
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        return unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
    }

    public static void Exit(int code)
    {
        // The activity's Java class needs a matching Exit method.
        Activity().Call("Exit", code);
    }

    public static void showPayView(int serverId, string playerId, string playerAccount, string playerLevel, string serverName, string payCoins, string payCurrency, string payAmount)
    {
        Activity().Call("showPayView", serverId, playerId, playerAccount, playerLevel, serverName, payCoins, payCurrency, payAmount);
    }

    public static void showPayView(int serverId, string playerId, string playerAccount, string playerLevel, string serverName, string payCoins, string payCurrency, string payAmount, string cb)
    {
        // This overload sends one more string, so it reaches a nine-parameter showPayView.
        Activity().Call("showPayView", serverId, playerId, playerAccount, playerLevel, serverName, payCoins, payCurrency, payAmount, cb);
    }
}
