/*
 * Serves the guide's fixed answers from JSON text assets under Resources/Guide instead of a
 * server. Each call loads and parses a fresh copy of the file.
 */
using UnityEngine;
using System.Collections.Generic;
using fastJSON;

// The guide's scripted adventure: its helper and the answers of its three trial battles, without the server.
public class UserGuide
{
    private static UserGuide instance;

    public static UserGuide getInstance()
    {
        if (instance == null)
        {
            instance = new UserGuide();
        }
        return instance;
    }

    public bool getAssistantList(out List<Player> list)
    {
        list = Load<List<Player>>("Guide/Assistants");
        return true;
    }

    /// <summary>
    /// The index picks the file; for example, 2 loads Guide/HeroTrial2. handleResponse runs before
    /// the answer is returned, so the player's data changes just as it does for a real reply.
    /// </summary>
    public Response HeroTrial(int index)
    {
        BattleResponse r = Load<BattleResponse>("Guide/HeroTrial" + index);
        r.handleResponse();
        return r;
    }

    public Response championsReward(int index, Request request)
    {
        WinBattleReponse r = Load<WinBattleReponse>("Guide/ChampionsReward" + index);
        r.request = request;
        r.handleResponse();
        return r;
    }

    private static T Load<T>(string path)
    {
        // A missing asset gives null here, and reading text.text then throws.
        TextAsset text = Resources.Load(path) as TextAsset;
        return JSON.Instance.ToObject<T>(text.text);
    }
}
