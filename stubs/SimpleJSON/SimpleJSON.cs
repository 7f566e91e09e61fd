// Stand-in for SimpleJSON: JSON.Parse and the JSONNode members the game reads. System.Text.Json does the parsing.
using System.Collections.Generic;
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string aJSON)
		{
			using (JsonDocument doc = JsonDocument.Parse(aJSON))
				return new JSONNode(doc.RootElement.Clone());
		}
	}

	public class JSONNode
	{
		readonly JsonElement e;

		internal JSONNode(JsonElement e) { this.e = e; }

		/// <summary>
		/// A missing key gives null here, whereas SimpleJSON gives a placeholder node instead.
		/// </summary>
		public JSONNode this[string aKey] => e.ValueKind == JsonValueKind.Object && e.TryGetProperty(aKey, out JsonElement c) ? new JSONNode(c) : null;

		public IEnumerable<JSONNode> Childs
		{
			get
			{
				if (e.ValueKind == JsonValueKind.Array)
					foreach (JsonElement c in e.EnumerateArray()) yield return new JSONNode(c);
				else if (e.ValueKind == JsonValueKind.Object)
					foreach (JsonProperty p in e.EnumerateObject()) yield return new JSONNode(p.Value);
			}
		}

		public string Value => e.ValueKind switch
		{
			JsonValueKind.String => e.GetString(),
			JsonValueKind.Object or JsonValueKind.Array or JsonValueKind.Null => "",
			_ => e.GetRawText()
		};

		public static implicit operator string(JSONNode d) => d?.Value;
	}
}
