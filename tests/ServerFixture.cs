// Starts the game-server stand-in in-process on a free loopback port, once per test run, and points the game at it.
using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;

public static class ServerFixture
{
	public static GameServer.Server Server { get; private set; }
	public static int Port { get; private set; }

	[ModuleInitializer]
	internal static void Start()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		Port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		Server = new GameServer.Server();
		Server.Start(Port);
		// read by PartitionServerController: the port of the current server's address
		Environment.SetEnvironmentVariable("GAME_SERVER_PORT", Port.ToString());
	}
}
