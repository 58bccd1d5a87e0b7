/*
 * Turns JSON text into plain dictionaries, lists, strings, longs, doubles and booleans, and
 * objects back into JSON. Deserialize parses the text, converts the whole tree through the
 * recursive ToObject, then disposes the document, so every value is copied out first.
 */
using System.Collections.Generic;
using System.Text.Json;

namespace SOLVATOR.LuaFunc
{
	/// <summary>
	/// JSON as plain objects: an object is a Dictionary&lt;string, object&gt;, an array a
	/// List&lt;object&gt;, an integer a long, another number a double.
	/// </summary>
	public static class JsonCodec
	{
		public static object Deserialize(string json)
		{
			using (JsonDocument doc = JsonDocument.Parse(json))
			{
				return ToObject(doc.RootElement);
			}
		}

		public static string Serialize(object value)
		{
			return JsonSerializer.Serialize(value);
		}

		private static object ToObject(JsonElement e)
		{
			switch (e.ValueKind)
			{
			case JsonValueKind.Object:
				Dictionary<string, object> dict = new Dictionary<string, object>();
				foreach (JsonProperty p in e.EnumerateObject())
				{
					// A key that appears twice keeps its last value, since the indexer overwrites.
					dict[p.Name] = ToObject(p.Value);
				}
				return dict;
			case JsonValueKind.Array:
				List<object> list = new List<object>();
				foreach (JsonElement item in e.EnumerateArray())
				{
					list.Add(ToObject(item));
				}
				return list;
			case JsonValueKind.String:
				return e.GetString();
			case JsonValueKind.Number:
				long l;
				// 42 becomes a long; 42.5 or 1e30, which no long holds, become doubles.
				return e.TryGetInt64(out l) ? (object)l : e.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
			}
		}
	}
}
