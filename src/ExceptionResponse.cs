/// <summary>
/// A response that is always an error, holding an exception message and its request.
/// </summary>
public class ExceptionResponse : Response
{
	public string exception;
	public Request retryRequest;

	public ExceptionResponse(string exception, Request retryRequest)
	{
		status = ERROR;
		this.exception = exception;
		this.retryRequest = retryRequest;
		request = retryRequest;
	}
}
