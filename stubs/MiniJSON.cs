// Stand-in for MiniJSON (Json.Serialize), handing on to Newtonsoft.Json; non-ASCII characters are
// escaped as MiniJSON does.
using Newtonsoft.Json;

namespace MiniJSON
{
	public static class Json
	{
		static readonly JsonSerializerSettings settings = new JsonSerializerSettings { StringEscapeHandling = StringEscapeHandling.EscapeNonAscii };

		public static string Serialize(object obj) { return JsonConvert.SerializeObject(obj, settings); }
	}
}
