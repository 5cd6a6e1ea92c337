/// <summary>
/// Pairs a request type with its parameter object, which paramToJson serializes with JsonFx as the
/// request body.
/// </summary>
public class Request
{
	public RequestType requestType;
	public object param;

	public Request(RequestType type, object param)
	{
		requestType = type;
		this.param = param;
	}

	public string paramToJson()
	{
		return JsonFx.Json.JsonWriter.Serialize(param);
	}
}
