// Stand-in for SimpleJSON: read-only nodes over System.Text.Json.
using System.Text.Json;

namespace SimpleJSON
{
	/// <summary>
	/// These nodes are read-only: SimpleJSON's own nodes also take assignment through their
	/// indexers and Add, which this stub lacks.
	/// </summary>
	public class JSONNode
	{
		internal JsonElement element;
		internal bool missing;

		public static JSONNode Parse(string text)
		{
			try { return Wrap(JsonDocument.Parse(text ?? "").RootElement.Clone()); }
			catch (JsonException) { return null; }
		}

		internal static JSONNode Wrap(JsonElement e)
		{
			JSONNode n = e.ValueKind == JsonValueKind.Array ? new JSONArray() : new JSONNode();
			n.element = e;
			return n;
		}

		static JSONNode Missing()
		{
			return new JSONNode { missing = true };
		}

		bool IsNull { get { return missing || element.ValueKind == JsonValueKind.Null; } }

		public JSONNode this[string key]
		{
			get
			{
				JsonElement e;
				if (!missing && element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out e))
					return Wrap(e);
				return Missing();
			}
		}

		public JSONNode this[int index]
		{
			get { return index >= 0 && index < Count && element.ValueKind == JsonValueKind.Array ? Wrap(element[index]) : Missing(); }
		}

		public int Count
		{
			get
			{
				if (missing) return 0;
				if (element.ValueKind == JsonValueKind.Array) return element.GetArrayLength();
				int n = 0;
				if (element.ValueKind == JsonValueKind.Object)
					foreach (JsonProperty p in element.EnumerateObject()) n++;
				return n;
			}
		}

		public string Value
		{
			get
			{
				if (missing) return "";
				return element.ValueKind == JsonValueKind.String ? element.GetString() : element.GetRawText();
			}
		}

		public int AsInt { get { return (int)AsFloat; } }

		public float AsFloat
		{
			get
			{
				float f;
				return float.TryParse(Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f) ? f : 0;
			}
		}

		public bool AsBool
		{
			get
			{
				bool b;
				// A value that is not "true" or "false" falls back to its number here, so "0"
				// gives false, where SimpleJSON gives true for any non-empty value.
				return bool.TryParse(Value, out b) ? b : AsFloat != 0;
			}
		}

		public JSONArray AsArray { get { return this as JSONArray; } }

		public override string ToString()
		{
			return missing ? "" : element.GetRawText();
		}

		public static implicit operator string(JSONNode n)
		{
			return n == null ? null : n.Value;
		}

		// a missing key and JSON null equal null; a string compares with the node's value
		public static bool operator ==(JSONNode a, string b)
		{
			if ((object)a == null || a.IsNull) return b == null;
			return b != null && a.Value == b;
		}

		public static bool operator !=(JSONNode a, string b)
		{
			return !(a == b);
		}

		public override bool Equals(object o)
		{
			return ReferenceEquals(this, o);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	public class JSONArray : JSONNode
	{
	}

	public static class JSON
	{
		public static JSONNode Parse(string text)
		{
			return JSONNode.Parse(text);
		}
	}
}
