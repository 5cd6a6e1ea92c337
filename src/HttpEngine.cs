/*
 * Chains every request onto the previous task, so posts leave in call order on the thread pool.
 * The parsed Response, or an ExceptionResponse carrying the error message, goes to the network
 * controller together with the time from the server's Date header and the handlers captured at
 * send time.
 */
using System;
using System.Net.Http;
using System.Text;

public class HttpEngine
{
	private static readonly HttpClient client = new HttpClient();
	/// <summary>
	/// This is the tail of the request chain; each new send continues from it, so one slow answer
	/// delays every request queued after it.
	/// </summary>
	private static System.Threading.Tasks.Task last = System.Threading.Tasks.Task.CompletedTask;

	// posts the request as JSON to the current server after the earlier ones, on a worker thread that the next frame waits for; the answer is queued for TALVENONetController
	public void sendHttpRequest(Request request)
	{
		TALVENONetController netCtrl = TALVENONetController.netCtrlInstance;
		// The waiting handlers are captured here, on the calling thread, and handed back with the
		// answer.
		TALVENONetController.RespondEnd[] waiting = netCtrl.Waiting();
		string url = "http://" + PartitionServerController.getInstance().curServer.address + "/" + request.requestType;
		string body = request.paramToJson();
		UnityEngine.EngineLoop.Pending(last = last.ContinueWith(_ =>
		{
			Response response;
			DateTime? serverTime = null;
			try
			{
				HttpResponseMessage answer = client.Send(new HttpRequestMessage(HttpMethod.Post, url) { Content = new StringContent(body, Encoding.UTF8, "application/json") });
				if (answer.Headers.Date.HasValue)
					serverTime = answer.Headers.Date.Value.LocalDateTime;
				string text = answer.Content.ReadAsStringAsync().Result;
				// Deserializes into the class that RequestFactory maps the request type to; a body
				// that reads as null becomes an error carrying the HTTP status, e.g. "empty answer
				// (500)".
				response = (Response)JsonFx.Json.JsonReader.Deserialize(text, RequestFactory.responseTypeOf(request.requestType));
				if (response == null)
					throw new Exception("empty answer (" + (int)answer.StatusCode + ")");
				response.request = request;
			}
			catch (Exception e)
			{
				// Blocking on a task wraps failures in AggregateException; unwrapping it reports
				// the underlying message instead.
				Exception inner = e is AggregateException && e.InnerException != null ? e.InnerException : e;
				response = new ExceptionResponse(inner.Message, request);
			}
			netCtrl.Enqueue(response, serverTime, waiting);
		}));
	}
}
