// Stand-in for fastJSON (JSON.Instance.ToObject): hands on to Newtonsoft.Json (public fields included).
using Newtonsoft.Json;

namespace fastJSON
{
	public class JSON
	{
		public static readonly JSON Instance = new JSON();

		public T ToObject<T>(string json)
		{
			return JsonConvert.DeserializeObject<T>(json);
		}
	}
}
