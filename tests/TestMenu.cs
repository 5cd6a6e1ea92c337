// A started game without the launch: the English strings, the network, a player and the menu frame
// (SQYUIController with its top info bar SQYUIPlayer) over an empty Part_1, for the views that refresh it.
using System;
using System.IO;
using UnityEngine;

public static class TestMenu
{
	public static void Build(PlayerController player)
	{
		Harness.Reset();
		foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources/UnPack/AssetText/strings.txt")))
		{
			if (line.StartsWith("#") || line.Trim().Length == 0)
				continue;
			Strings s = JsonFx.Json.JsonReader.Deserialize<Strings>(line.Replace("/(", "{").Replace("/)", "}"));
			StringsController.SetString(s.id, s);
		}
		onApplicationLaunched.networkEngine = new NetworkEngine();
		onApplicationLaunched.playerController = player;
		new GameObject("Part_1").AddComponent<TALVENOPartBaseController>();
		UnityEngine.Object.Instantiate(Resources.Load("Pack/SQYUIController"));
		EngineLoop.Step();
	}

	public static string Stones()
	{
		return SQYUIPlayer.playerInstanse.transform.FindChild("lab_Stone").GetComponent<MDSQYText>().text;
	}
}
