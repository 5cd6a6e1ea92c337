/// <summary>
/// Is the base of every answer: status equals ERROR (0) on failure, errorCode gives the reason, and
/// request is not serialized.
/// </summary>
public class Response
{
	public const int ERROR = 0;

	public int status;
	public int errorCode;
	[System.NonSerialized]
	public Request request;

	public virtual void handleResponse()
	{
	}
}
