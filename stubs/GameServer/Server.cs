// Stand-in for the game server: answers each request type from answers/<TYPE>.json ({host} = the request's host:port) and GETs with the files under answers/; purchase and receipt checks answer unpaid unless a test sets Paid.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace GameServer
{
	public class Server
	{
		// the order confirmations and receipt checks: unpaid (an error) unless Paid
		private static readonly HashSet<string> purchaseTypes = new HashSet<string>
		{
			"ANDROID_PURCHASE", "LIMITED_TIME_PURCHASE", "PURCHASE", "CHECK_RECEIPT", "CHECK_LIMITED_TIME_RECEIPT",
		};
		private const string UNPAID = "{\"status\":0,\"errorCode\":2028}";
		private const string NO_ANSWER = "{\"status\":0,\"errorCode\":404}";

		private readonly string answers = Path.Combine(AppContext.BaseDirectory, "answers");
		private HttpListener listener;

		public bool Paid { get; set; }

		// "TYPE body" of every request, in order of arrival
		public readonly List<string> Received = new List<string>();

		public void Start(int port)
		{
			listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		public void Stop()
		{
			listener.Close();
		}

		private void Serve()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try { context = listener.GetContext(); }
				catch (Exception) { return; }
				try { Answer(context); }
				catch (Exception) { } // the listener was closed while answering
			}
		}

		private void Answer(HttpListenerContext context)
		{
			string type = context.Request.Url.AbsolutePath.Trim('/');
			if (context.Request.HttpMethod == "GET")
			{
				// a file under answers/ (the banner images)
				string path = Path.Combine(answers, type);
				if (File.Exists(path)) context.Response.OutputStream.Write(File.ReadAllBytes(path));
				else context.Response.StatusCode = 404;
				context.Response.Close();
				return;
			}
			string body = new StreamReader(context.Request.InputStream).ReadToEnd();
			lock (Received)
				Received.Add(type + " " + body);
			string file = Path.Combine(answers, type + ".json");
			string answer;
			if (purchaseTypes.Contains(type) && !Paid)
				answer = UNPAID;
			else if (type.IndexOfAny(Path.GetInvalidFileNameChars()) < 0 && File.Exists(file))
				answer = File.ReadAllText(file);
			else
			{
				answer = NO_ANSWER;
				context.Response.StatusCode = 404;
			}
			byte[] bytes = Encoding.UTF8.GetBytes(answer.Replace("{host}", context.Request.Url.Authority));
			context.Response.ContentType = "application/json";
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		public static void Main(string[] args)
		{
			int port = int.Parse(args[0]);
			new Server().Start(port);
			Console.WriteLine("game-server stand-in on http://127.0.0.1:" + port + "/");
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
