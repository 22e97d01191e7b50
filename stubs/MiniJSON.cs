// Stand-in for MiniJSON (Json.Serialize/Deserialize), handing on to Newtonsoft.Json; Deserialize gives
// MiniJSON's shapes: Dictionary<string, object>, List<object>, long, double, string, bool, null.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MiniJSON
{
	public static class Json
	{
		static readonly JsonSerializerSettings settings = new JsonSerializerSettings { StringEscapeHandling = StringEscapeHandling.EscapeNonAscii };

		public static string Serialize(object obj) { return JsonConvert.SerializeObject(obj, settings); }

		/// <summary>Null when json is null or not valid JSON, as in MiniJSON.</summary>
		public static object Deserialize(string json)
		{
			if (json == null) return null;
			try
			{
				JsonTextReader reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Double };
				return Plain(JToken.ReadFrom(reader));
			}
			catch (JsonReaderException)
			{
				return null;
			}
		}

		static object Plain(JToken token)
		{
			switch (token.Type)
			{
				case JTokenType.Object: return ((JObject)token).Properties().ToDictionary(p => p.Name, p => Plain(p.Value));
				case JTokenType.Array: return token.Select(Plain).ToList();
				case JTokenType.Integer: return token.Value<long>();
				case JTokenType.Float: return token.Value<double>();
				case JTokenType.Boolean: return token.Value<bool>();
				case JTokenType.String: return token.Value<string>();
				default: return null;
			}
		}
	}
}
