// Stand-in for the SimpleJSON library (no package serves it), handing the parsing on to
// System.Text.Json. A missing key gives a node that equals null and reads as 0, false or "".
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse (string text)
		{
			return new JSONNode (JsonNode.Parse (text));
		}
	}

	public class JSONNode
	{
		readonly JsonNode node;

		internal JSONNode (JsonNode node)
		{
			this.node = node;
		}

		public JSONNode this [string key]
		{
			get { return new JSONNode (node is JsonObject o && o.TryGetPropertyValue (key, out JsonNode child) ? child : null); }
		}

		/// <summary>
		/// An object yields no children here, though SimpleJSON yields its member values.
		/// </summary>
		public IEnumerable<JSONNode> Children
		{
			get {
				if (node is JsonArray array)
					foreach (JsonNode child in array)
						yield return new JSONNode (child);
			}
		}

		public string Value
		{
			get {
				if (node == null)
					return string.Empty;
				if (node is JsonValue v && v.TryGetValue (out string s))
					return s;
				return node.ToJsonString ();
			}
		}

		public double AsDouble
		{
			get {
				double.TryParse (Value, NumberStyles.Float, CultureInfo.InvariantCulture, out double d);
				return d;
			}
		}

		public int AsInt
		{
			get { return (int)AsDouble; }
		}

		public long AsLong
		{
			get { return (long)AsDouble; }
		}

		public float AsFloat
		{
			get { return (float)AsDouble; }
		}

		public bool AsBool
		{
			get {
				// Any value but true or false reads false; SimpleJSON reads other non-empty values
				// as true.
				bool.TryParse (Value, out bool b);
				return b;
			}
		}

		public static implicit operator string (JSONNode d)
		{
			return d == null ? null : d.Value;
		}

		public static bool operator == (JSONNode a, object b)
		{
			bool aNull = ReferenceEquals (a, null) || a.node == null;
			if (b == null)
				return aNull;
			return !aNull && ReferenceEquals (a, b);
		}

		public static bool operator != (JSONNode a, object b)
		{
			return !(a == b);
		}

		public override bool Equals (object obj)
		{
			return this == obj;
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}
	}
}
