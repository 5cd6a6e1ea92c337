// The start: registers the scenes, loads the launch scene and runs the engine stand-in's frame loop from typed commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        // The jp argument switches to Japanese only while UNITY_LANGUAGE is unset, so the
        // environment variable wins over the argument.
        bool jp = args.Contains("jp");
        if (jp && Environment.GetEnvironmentVariable("UNITY_LANGUAGE") == null) EngineSettings.Language = SystemLanguage.Japanese;
        Scenes.Register(jp, args.Contains("kuaiyong"));
        Application.LoadLevel(Scenes.Launch);
        // One frame runs after the launch scene loads and before any command is read.
        EngineLoop.Step();
        Console.WriteLine("commands: frames N | seconds S | tap OBJECT METHOD [ARG] | key KEYCODE | mouse down|move|up X Y | print | quit");
        string line;
        // The loop ends at end of input as well as on quit; an exception from a command, such as a
        // missing word or a bad number, is printed after "?" and the loop goes on.
        while ((line = Console.ReadLine()) != null)
        {
            string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            try
            {
                if (w[0] == "quit") { EngineLoop.ApplicationQuit(); break; }
                Run(w);
            }
            catch (Exception ex) { Console.WriteLine("? " + ex.Message); }
        }
        return 0;
    }

    /// <summary>
    /// InvariantCulture makes "0.5" parse the same under any system locale.
    /// </summary>
    static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static void Run(string[] w)
    {
        switch (w[0])
        {
            case "frames": EngineLoop.RunFrames(int.Parse(w[1])); break;
            case "seconds": EngineLoop.RunSeconds(Num(w[1])); break;
            case "tap":
                GameObject go = GameObject.Find(w[1]);
                if (go == null) { Console.WriteLine("no active object " + w[1]); return; }
                int n;
                // A fourth word that parses as an int is sent as an int; otherwise all words from
                // the fourth are joined with spaces, so "tap Menu Say hi there" sends "hi there".
                // Tap, key and mouse each run one frame afterwards so their effects show.
                if (w.Length < 4) go.SendMessage(w[2]);
                else if (int.TryParse(w[3], out n)) go.SendMessage(w[2], n);
                else go.SendMessage(w[2], string.Join(" ", w.Skip(3)));
                EngineLoop.Step();
                break;
            case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); EngineLoop.Step(); break;
            // "move" keeps the left button's current state, "down" presses it and any other word,
            // such as "up", releases it.
            case "mouse": Input.SetMouse(new Vector3(Num(w[2]), Num(w[3]), 0), w[1] == "move" ? Input.GetMouseButton(0) : w[1] == "down"); EngineLoop.Step(); break;
            case "print":
                // Only root objects start a print, and Print walks their children, so each tree is
                // printed once.
                foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
                    if (((GameObject)o).transform.parent == null) Print(((GameObject)o).transform, "");
                break;
            default: Console.WriteLine("unknown command " + w[0]); break;
        }
    }

    static void Print(Transform t, string indent)
    {
        // An inactive object hides its whole subtree.
        if (!t.gameObject.activeSelf) return;
        string shown = "";
        foreach (Component c in t.GetComponents(typeof(Component)))
            foreach (string member in new[] { "text", "spriteName" })
            {
                object v = Member(c, member);
                // A non-empty text shows in quotes and a spriteName in brackets, for each
                // component that has one, so a label "Start" with sprite btn prints as Name
                // "Start" [btn].
                if (v is string && (string)v != "") shown += " " + (member == "text" ? "\"" + v + "\"" : "[" + v + "]");
            }
        Console.WriteLine(indent + t.name + shown);
        foreach (Transform child in t) Print(child, indent + "  ");
    }

    static object Member(object o, string name)
    {
        // NonPublic is included so private members are read too; a field wins over a property of
        // the same name, and indexed or write-only properties give null.
        const BindingFlags f = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        FieldInfo fi = o.GetType().GetField(name, f);
        if (fi != null) return fi.GetValue(o);
        PropertyInfo pi = o.GetType().GetProperty(name, f);
        return pi != null && pi.GetIndexParameters().Length == 0 && pi.CanRead ? pi.GetValue(o) : null;
    }
}
