/*
 * Stand-in for the MiniJSON script: hands the work to System.Text.Json. Decoding gives Hashtable,
 * ArrayList, string, double, bool or null, and null for text that is not JSON.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text.Json;

public static class MiniJSON {
	public static object jsonDecode(string json) {
		try {
			using(JsonDocument doc = JsonDocument.Parse(json)) {
				return Value(doc.RootElement);
			}
		} catch(Exception) {
			return null;
		}
	}

	static object Value(JsonElement e) {
		switch(e.ValueKind) {
		case JsonValueKind.Object:
			Hashtable table = new Hashtable();
			foreach(JsonProperty p in e.EnumerateObject()) {
				table[p.Name] = Value(p.Value);
			}
			return table;
		case JsonValueKind.Array:
			return new ArrayList(e.EnumerateArray().Select(Value).ToList());
		case JsonValueKind.String:
			return e.GetString();
		case JsonValueKind.Number:
			return e.GetDouble();
		case JsonValueKind.True:
		case JsonValueKind.False:
			return e.GetBoolean();
		default:
			return null;
		}
	}

	public static string jsonEncode(object json) {
		return JsonSerializer.Serialize(json);
	}
}
