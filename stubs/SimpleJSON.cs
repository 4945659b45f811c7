// Stand-in for SimpleJSON, written from the game's calls, not from the library's source. Built on
// System.Text.Json: a node wraps a JsonNode, indexes by key or position, and its ToString() is the
// node's JSON text (a string value keeps its quotes). A key or position that is not there gives a
// node whose ToString() is empty.
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string text)
		{
			return new JSONNode(JsonNode.Parse(text));
		}
	}

	public class JSONNode
	{
		static readonly JsonSerializerOptions textOptions =
			new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		readonly JsonNode node;

		internal JSONNode(JsonNode node)
		{
			this.node = node;
		}

		public JSONNode this[string key]
		{
			get
			{
				JsonNode child = null;
				var obj = node as JsonObject;
				if (obj != null)
					obj.TryGetPropertyValue(key, out child);
				return new JSONNode(child);
			}
		}

		public JSONNode this[int index]
		{
			get
			{
				var array = node as JsonArray;
				if (array == null || index < 0 || index >= array.Count)
					return new JSONNode(null);
				return new JSONNode(array[index]);
			}
		}

		public override string ToString()
		{
			return node == null ? string.Empty : node.ToJsonString(textOptions);
		}
	}
}
