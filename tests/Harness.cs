// Drives the engine stand-in for the tests: fresh state, a temporary data folder, frames of game time, taps.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Harness
{
    // Fresh engine (no objects, clock at 0, no scenes), a new empty persistentDataPath, Android, English.
    public static string Reset()
    {
        EngineLoop.Reset();
        string dir = Path.Combine(Path.GetTempPath(), "enginetest-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        EngineSettings.PersistentDataPath = dir;
        EngineSettings.Platform = RuntimePlatform.Android;
        EngineSettings.Language = SystemLanguage.English;
        return dir;
    }

    public static void Frames(int n) { EngineLoop.RunFrames(n); }
    public static void Seconds(float s) { EngineLoop.RunSeconds(s); }
    // Runs frames until done() holds; fails the test after maxSeconds of game time.
    public static void Until(Func<bool> done, float maxSeconds = 30f, string what = "condition")
    {
        if (!EngineLoop.RunUntil(done, maxSeconds)) throw new Xunit.Sdk.XunitException(what + " not reached in " + maxSeconds + " s of game time");
    }

    // How many requests of the type the game-server stand-in has received.
    public static int Received(string type)
    {
        lock (ServerFixture.Server.Received)
            return ServerFixture.Server.Received.Count(r => r.StartsWith(type + " "));
    }

    // The texts under the object, inactive ones included.
    public static string[] Texts(GameObject go)
    {
        return go.GetComponentsInChildren<MDSQYText>(true).Select(t => t.text).ToArray();
    }

    // A label of the menu's top info bar (SQYUIPlayer), such as lab_Stone.
    public static string TopBar(string label)
    {
        return SQYUIPlayer.playerInstanse.transform.FindChild(label).GetComponent<MDSQYText>().text;
    }

    // A tap: SendMessage to the named active object (name or "a/b" path).
    public static void Tap(string objectName, string method, object arg = null)
    {
        GameObject go = GameObject.Find(objectName);
        if (go == null) throw new Xunit.Sdk.XunitException("no active object " + objectName);
        if (arg == null) go.SendMessage(method); else go.SendMessage(method, arg);
    }
}
