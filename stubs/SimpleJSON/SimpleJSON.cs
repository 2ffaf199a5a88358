// Stand-in for the SimpleJSON library (not the original): JSON.Parse on System.Text.Json into nodes read by index,
// key, Value and AsInt. As SimpleJSON, every value is kept as text and written back quoted: [ "12", "5", "3" ].
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONNode
	{
		List<JSONNode> items = new List<JSONNode>();
		Dictionary<string, JSONNode> fields;
		string value;

		// a missing index or key reads as an empty node, as SimpleJSON's lazy nodes do
		public JSONNode this[int index] { get { return index >= 0 && index < items.Count ? items[index] : new JSONNode(); } }
		public JSONNode this[string key]
		{
			get
			{
				JSONNode n;
				return fields != null && fields.TryGetValue(key, out n) ? n : new JSONNode();
			}
		}
		public int Count { get { return fields != null ? fields.Count : items.Count; } }
		public string Value { get { return value ?? string.Empty; } }
		public int AsInt
		{
			get
			{
				double d;
				double.TryParse(Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d);
				return (int)d;
			}
		}

		public override string ToString()
		{
			if (fields != null) return "{" + string.Join(", ", fields.Select(f => JsonSerializer.Serialize(f.Key) + ":" + f.Value)) + "}";
			if (value == null) return "[ " + string.Join(", ", items) + " ]";
			return JsonSerializer.Serialize(value);
		}

		internal static JSONNode From(JsonElement e)
		{
			JSONNode n = new JSONNode();
			switch (e.ValueKind)
			{
				case JsonValueKind.Array:
					foreach (JsonElement x in e.EnumerateArray()) n.items.Add(From(x));
					break;
				case JsonValueKind.Object:
					n.fields = new Dictionary<string, JSONNode>();
					foreach (JsonProperty p in e.EnumerateObject()) n.fields[p.Name] = From(p.Value);
					break;
				case JsonValueKind.String:
					n.value = e.GetString();
					break;
				default:
					n.value = e.GetRawText();
					break;
			}
			return n;
		}
	}

	public static class JSON
	{
		public static JSONNode Parse(string text)
		{
			using (JsonDocument d = JsonDocument.Parse(text)) return JSONNode.From(d.RootElement);
		}
	}
}
