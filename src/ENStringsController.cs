/*
 * Loads English text entries into a lazily created singleton's dictionary and mirrors each one
 * into StringsController. The entries come from the strings asset on InstanceOnceEN, one JSON
 * object per line, and GetStringEN looks their text up by id.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using fastJSON;
using System.Text;
using System;

public class ENString
{
    public int id;

    public string name;

    public string txt;
}

public class ENStringsController
{

    public static ENStringsController stringsCtrl;
    /// <summary>
    /// Keyed by entry id. The first entry read for an id stays here, while StringsController
    /// receives every entry, so a repeated id replaces the text only there.
    /// </summary>
    public Dictionary<int, Strings> StringEN = new Dictionary<int, Strings>();
    public ENStringsController()
    {
        Debug.LogError(" loadStringResource");

        loadStringResource();
    }

    public void load()
    {
        loadStringResource();
    }

    /// <summary>
    /// Creating the instance runs loadStringResource, so InstanceOnceEN.St_Self and its
    /// text_strings must already be set.
    /// </summary>
    public static ENStringsController getInstance()
    {
        if (stringsCtrl == null)
        {
            stringsCtrl = new ENStringsController();
        }
        return stringsCtrl;
    }




    public void loadStringResource()
    {
        Debug.LogError(" loadStringResource2222");
        GeneralDebugger.ConsoleDebug("Load StringJP Information data here..");

        using (StreamReader sr = new StreamReader(new MemoryStream(InstanceOnceEN.St_Self.text_strings.bytes)))
        {
            String line;

            while ((line = sr.ReadLine()) != null)
            {

                // Lines starting with "#" and blank lines are skipped.
                if (line.StartsWith("#") || line.Trim().Equals(string.Empty))
                    continue;
                Strings str = JSON.Instance.ToObject<Strings>(line);
                // "/(" and "/)" become braces, so "Win /(0/)" turns into "Win {0}".
                str.txt = str.txt.Replace("/(","{");
                str.txt = str.txt.Replace("/)","}");
                if (StringEN.ContainsKey(str.id))
                {
                    TALVENO.LogWarning("StringEN contains key = " + str.id);

                    StringsController.SetString(str.id,str);
                    
                }else {
                    StringEN.Add(str.id, str);
                     StringsController.SetString(str.id,str);
                
                }
            }
            Debug.LogError(" saving  to String  "+StringsController.GetString(127));
        }
    }

    public static string GetStringEN(int id)
    {
        Strings info = null;

        ENStringsController ctrl = ENStringsController.getInstance();



        if (ctrl.StringEN.TryGetValue(id, out info))
        {

            return info.txt;
        }
        // An unknown id yields an empty string rather than null.
        return string.Empty;

    }
}
