// The game servers come from Resources/Settings/servers.txt (one JSON row a line, # comments);
// the first row is the current server. The environment variable GAME_SERVER_PORT, when set,
// replaces the port of its address (a run against a game-server stand-in on another loopback port).
using UnityEngine;
using System.Collections.Generic;

public class PartitionServerController
{
	private static PartitionServerController instance;

	public PartitionServer curServer;

	private PartitionServerController()
	{
		List<PartitionServer> servers = new List<PartitionServer>();
		TextAsset table = Resources.Load("Settings/servers") as TextAsset;
		foreach (string line in table.text.Split('\n'))
		{
			string row = line.Trim();
			if (row.Length > 0 && !row.StartsWith("#"))
				servers.Add(JsonFx.Json.JsonReader.Deserialize<PartitionServer>(row));
		}
		curServer = servers[0];
		string port = System.Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
		if (!string.IsNullOrEmpty(port))
			curServer.address = curServer.address.Split(':')[0] + ":" + int.Parse(port);
	}

	public static PartitionServerController getInstance()
	{
		if (instance == null)
			instance = new PartitionServerController();
		return instance;
	}
}
