/// <summary>
/// Creates and holds the HttpEngine that requests are sent through.
/// </summary>
public class NetworkEngine
{
	public HttpEngine httpEngine;

	public NetworkEngine()
	{
		httpEngine = new HttpEngine();
	}
}
