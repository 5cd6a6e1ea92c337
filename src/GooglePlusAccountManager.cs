/*
 * Forwards analytics events to the Android activity over JNI. Each public sender turns an enum or
 * name into a string and calls the activity method of the same name, with up to two extra string
 * arguments. One persistent GameObject holds the component so that the activity can call back into
 * it by name, and its sign-in callback stores the raw profile JSON.
 */
using UnityEngine;

// the Google Play account of the Android build; events go to the activity's trackers
public class GooglePlusAccountManager : MonoBehaviour
{
    public enum ZENRERIX_EVENTS
    {
        DT_TUTORIAL_PART1_START,
        DT_TUTORIAL_PART1_END,
        DT_TUTORIAL_PART2_START,
        DT_TUTORIAL_PART2_END,
        DT_TUTORIAL_PART3_START,
        DT_TUTORIAL_PART3_END,
        DT_TUTORIAL_DONE,
        DT_TAP_LEVL_NOT_ENOUGH_PVP,
        DT_TAP_ALBUM,
        DT_TAP_DAILY_TASK_GOALS,
        DT_TAP_MYSTERY_TASK_GOALS,
        DT_TAP_SIDE_MENU,
        DT_TAP_RANKINGS,
        DT_TAP_DUNGEON,
        DT_TAP_LIMITED_TIME_DUNGEON,
        DT_SELECT_ALLY,
        DT_TAP_GIFTS,
        DT_TAP_BUY_PACKAGE,
    }

    public enum PANGEA_EVENTS
    {
        DT_TAP_GITFTS_RECEIVE,
    }

    private static GooglePlusAccountManager instance;

    // the signed-in player's profile; null until the activity signs in
    public string profile;

    public static GooglePlusAccountManager getInstance()
    {
        if (instance == null)
        {
            // The object is named GooglePlusAccountManager and kept across scenes, because
            // UnitySendMessage reaches its target by object name.
            GameObject go = new GameObject("GooglePlusAccountManager");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<GooglePlusAccountManager>();
        }
        return instance;
    }

    // sent by the activity (UnitySendMessage) when Google Play sign-in succeeds
    private void GooglePlusSignInCallback(string json)
    {
        profile = json;
    }

    /// <summary>
    /// Sends a bare event name with null value and extra.
    /// </summary>
    public static void doSendZenrerixEvent(string eventName)
    {
        Send("doSendZenrerixEvent", eventName, null, null);
    }

    public static void doSendZenrerixEvent(ZENRERIX_EVENTS e, string value, string extra)
    {
        Send("doSendZenrerixEvent", e.ToString(), value, extra);
    }

    /// <summary>
    /// Takes the same route as the event sender, with quantity and price in the value and extra
    /// slots.
    /// </summary>
    public static void doSendIAPZenrerixEvent(ZENRERIX_EVENTS e, string quantity, string price)
    {
        Send("doSendIAPZenrerixEvent", e.ToString(), quantity, price);
    }

    public static void doSendPangeaEvent(PANGEA_EVENTS e, string value, string extra)
    {
        Send("doSendPangeaEvent", e.ToString(), value, extra);
    }

    private static void Send(string method, string eventName, string value, string extra)
    {
        // Each call fetches the current activity from UnityPlayer and invokes the named Java
        // method with three string arguments, any of which may be null.
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        unityPlayer.GetStatic<AndroidJavaObject>("currentActivity").Call(method, eventName, value, extra);
    }
}
