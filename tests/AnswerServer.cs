// A second game server on loopback for one test: answers the given request types with the given JSON and
// hands every other type on to the game-server stand-in; the game's current server points at it while in use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public sealed class AnswerServer : IDisposable
{
	private static readonly HttpClient client = new HttpClient();
	private readonly HttpListener listener = new HttpListener();
	private readonly Dictionary<string, string> answers;
	private readonly string previous;

	// the request types this server answered itself, in order
	public readonly List<string> Answered = new List<string>();

	public AnswerServer(Dictionary<string, string> answers)
	{
		this.answers = answers;
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
		PartitionServer server = PartitionServerController.getInstance().curServer;
		previous = server.address;
		server.address = "127.0.0.1:" + port;
	}

	private void Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext c;
			try { c = listener.GetContext(); }
			catch (Exception) { return; }
			string type = c.Request.Url.AbsolutePath.Trim('/');
			string body = new StreamReader(c.Request.InputStream).ReadToEnd();
			string answer;
			if (answers.TryGetValue(type, out answer))
				lock (Answered) Answered.Add(type);
			else
				answer = client.PostAsync("http://" + previous + "/" + type, new StringContent(body, Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync().Result;
			byte[] bytes = Encoding.UTF8.GetBytes(answer);
			try { c.Response.OutputStream.Write(bytes, 0, bytes.Length); c.Response.Close(); }
			catch (Exception) { } // the client went away
		}
	}

	public void Dispose()
	{
		PartitionServerController.getInstance().curServer.address = previous;
		listener.Close();
	}
}
