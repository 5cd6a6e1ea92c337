/*
 * Reads tips from InstanceOnceEN's tips asset, one JSON object per line, skipping "#" lines and
 * blank lines. Each tip is registered with TipsController and also sorted into static lists by
 * type, so getTips can return a random tip of a given kind. The lists are static, so each load
 * appends to what is already there.
 */
using UnityEngine;
using System.Collections.Generic;

using System.IO;
using fastJSON;
using System;
using gamelogic;

public class TipsControllerEN
{

    public TipsControllerEN()
    {
        loadFromFile();
    }
    /// <summary>
    /// allTips holds every tip. winTips, loseTips and beforeTips hold types 0, 1 and 2, and tips of
    /// any other type appear only in allTips.
    /// </summary>
    public static List<Tips> allTips=new List<Tips>();
    public static List<Tips> winTips=new List<Tips>();
    public static List<Tips> loseTips=new List<Tips>();
    public static List<Tips> beforeTips=new List<Tips>();
    
    private static TipsControllerEN _tips = null;
    
    public static TipsControllerEN getInstance()
    {
        if (_tips == null)
        {
            // The constructor loads the asset, so St_Self.text_Tips must be set before the first
            // call.
            _tips = new TipsControllerEN();
        }
        return _tips;
    }
    
    public void loadFromFile()
    {
        GeneralDebugger.ConsoleDebug("Load Tips data here..");
        
        
        using (StreamReader sr = new StreamReader(new MemoryStream(InstanceOnceEN.St_Self.text_Tips.bytes)))
        {
            String line;
            
            while ((line = sr.ReadLine()) != null)
            {
                
                if (line.StartsWith("#") || line.Trim().Equals(string.Empty))
                    continue;
                Debug.LogError(" addding tips   "+line);

                Tips _tip = JSON.Instance.ToObject<Tips>(line);
                TipsController.setTips(_tip);
                setTips(_tip);
            }
        }
    }
    
    public static void setTips(Tips tips)
    {
        allTips.Add(tips);
        switch (tips.type)
        {
        case 2:
            beforeTips.Add(tips);
            break;
        case 1:
            loseTips.Add(tips);
            break;
        case 0:
            winTips.Add(tips);
            break;
        }
    }
    
    /// <summary>
    /// Type 3 draws from all tips, 0 from win, 1 from lose and 2 from before tips, and any other
    /// type returns null. On an empty list Next(0) returns 0, and reading index 0 throws.
    /// </summary>
    public Tips getTips(int type)
    {
        Tips tip = null;
        System.Random rd = new System.Random((int)System.DateTime.Now.Ticks);
        int count = 0;
        int index = 0;
        switch (type){
        case 3:
            count = allTips.Count;
            index = rd.Next(count);
            tip =  allTips[index];
            break;
        case 2:
            count = beforeTips.Count;
            index = rd.Next(count);
            tip =  beforeTips[index];
            break;
        case 1:
            count = loseTips.Count;
            index = rd.Next(count);
            tip =  loseTips[index];
            break;
        case 0:
            count = winTips.Count;
            index = rd.Next(count);
            tip =  winTips[index];
            break;
            
        }
        return tip;
    }
}
