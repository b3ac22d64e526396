/*
 * Turns JSON text into plain .NET values by parsing it with System.Text.Json and walking the
 * element tree recursively. The JsonDocument is disposed before Deserialize returns, so every
 * value is first copied out into new dictionaries, lists, strings and numbers. Text that is not
 * JSON makes Parse throw.
 */
using System.Collections.Generic;
using System.Text.Json;

namespace Plugin.Utility {
	/// <summary>
	/// JSON reader: objects as Dictionary&lt;string, object&gt;, arrays as List&lt;object&gt;,
	/// integers as long, other numbers as double, strings, bools and null.
	/// </summary>
	public static class Json
	{
		public static object Deserialize(string json)
		{
			using (var document = JsonDocument.Parse(json)) {
				return ToObject(document.RootElement);
			}
		}

		private static object ToObject(JsonElement element)
		{
			switch (element.ValueKind) {
			case JsonValueKind.Object:
				var dictionary = new Dictionary<string, object>();
				foreach (var property in element.EnumerateObject()) {
					// A repeated key keeps its last value, because the indexer overwrites the
					// earlier one.
					dictionary[property.Name] = ToObject(property.Value);
				}
				return dictionary;
			case JsonValueKind.Array:
				var list = new List<object>();
				foreach (var item in element.EnumerateArray()) {
					list.Add(ToObject(item));
				}
				return list;
			case JsonValueKind.String:
				return element.GetString();
			case JsonValueKind.Number:
				long value;
				// A number that fits a long comes back as long, so 3 gives 3L, while 2.5 fails
				// that test and gives 2.5 as double.
				if (element.TryGetInt64(out value)) return value;
				return element.GetDouble();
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
