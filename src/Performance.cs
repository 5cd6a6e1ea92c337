/*
 * Logs the time since startup for a named step, together with the time since the previous stamp.
 */
using UnityEngine;

// Logs time stamps of slow steps (level loads).
public class Performance
{
    private static Performance instance;
    /// <summary>
    /// Starts at 0, so the first stamp's delta equals the whole time since startup.
    /// </summary>
    private float lastStamp;

    public static Performance getInstance()
    {
        if (instance == null)
        {
            instance = new Performance();
        }
        return instance;
    }

    public void showCurrentStamp(string what)
    {
        float now = Time.realtimeSinceStartup;
        // For example, stamps at 2.5 and then 4.0 log "+2.5" and then "+1.5".
        Debug.Log("[Performance] " + what + " at " + now + " (+" + (now - lastStamp) + ")");
        lastStamp = now;
    }
}
