// Stand-in for the JSONObject plug-in: a JSON tree that parses and prints JSON for real, handing on to System.Text.Json.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

public class JSONObject
{
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL, BAKED }

	public Type type = Type.NULL;
	public List<JSONObject> list;
	public List<string> keys;
	public string str;
	public float n;
	public long i;			// the number, exact, when it is whole
	public bool useInt;
	public bool b;

	public JSONObject() { }
	public JSONObject(Type t)
	{
		type = t;
		if (t == Type.OBJECT || t == Type.ARRAY) { list = new List<JSONObject>(); keys = new List<string>(); }
	}

	/// <summary>Parses a JSON text; text that is not JSON gives a NULL object.</summary>
	public JSONObject(string text)
	{
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(text))
			{
				Copy(FromElement(doc.RootElement));
			}
		}
		catch (JsonException)
		{
			type = Type.NULL;
		}
	}

	private void Copy(JSONObject o) { type = o.type; list = o.list; keys = o.keys; str = o.str; n = o.n; i = o.i; useInt = o.useInt; b = o.b; }

	private static JSONObject FromElement(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				JSONObject obj = new JSONObject(Type.OBJECT);
				foreach (JsonProperty p in e.EnumerateObject()) obj.AddField(p.Name, FromElement(p.Value));
				return obj;
			case JsonValueKind.Array:
				JSONObject arr = new JSONObject(Type.ARRAY);
				foreach (JsonElement item in e.EnumerateArray()) arr.Add(FromElement(item));
				return arr;
			case JsonValueKind.String: return new JSONObject { type = Type.STRING, str = e.GetString() };
			case JsonValueKind.Number:
				long whole;
				bool isWhole = e.TryGetInt64(out whole);
				return new JSONObject { type = Type.NUMBER, n = (float)e.GetDouble(), i = whole, useInt = isWhole };
			case JsonValueKind.True: return new JSONObject { type = Type.BOOL, b = true };
			case JsonValueKind.False: return new JSONObject { type = Type.BOOL, b = false };
			default: return new JSONObject(Type.NULL);
		}
	}

	public static implicit operator bool(JSONObject o) { return o != null; }
	public bool IsNull { get { return type == Type.NULL; } }
	public int Count { get { return list == null ? 0 : list.Count; } }

	public JSONObject this[int index] { get { return list != null && index < list.Count ? list[index] : null; } }
	public JSONObject this[string name] { get { return GetField(name); } }

	public JSONObject GetField(string name)
	{
		if (type != Type.OBJECT) return null;
		int i = keys.IndexOf(name);
		return i < 0 ? null : list[i];
	}
	public bool HasField(string name) { return GetField(name) != null; }

	public void Add(JSONObject obj)
	{
		if (type != Type.ARRAY) { type = Type.ARRAY; list = list ?? new List<JSONObject>(); keys = keys ?? new List<string>(); }
		list.Add(obj);
	}

	public void AddField(string name, JSONObject obj)
	{
		if (type != Type.OBJECT) { type = Type.OBJECT; list = new List<JSONObject>(); keys = new List<string>(); }
		keys.Add(name);
		list.Add(obj);
	}
	public void AddField(string name, string val) { AddField(name, new JSONObject { type = Type.STRING, str = val ?? string.Empty }); }
	public void AddField(string name, float val) { AddField(name, new JSONObject { type = Type.NUMBER, n = val }); }
	public void AddField(string name, int val) { AddField(name, new JSONObject { type = Type.NUMBER, n = val, i = val, useInt = true }); }
	public void AddField(string name, bool val) { AddField(name, new JSONObject { type = Type.BOOL, b = val }); }

	public void Clear()
	{
		list?.Clear();
		keys?.Clear();
	}

	/// <summary>The JSON text of this object.</summary>
	public string print()
	{
		using (MemoryStream ms = new MemoryStream())
		{
			using (Utf8JsonWriter w = new Utf8JsonWriter(ms, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
			{
				Write(w);
			}
			return Encoding.UTF8.GetString(ms.ToArray());
		}
	}

	private void Write(Utf8JsonWriter w)
	{
		switch (type)
		{
			case Type.OBJECT:
				w.WriteStartObject();
				for (int i = 0; i < list.Count; i++) { w.WritePropertyName(keys[i]); list[i].Write(w); }
				w.WriteEndObject();
				break;
			case Type.ARRAY:
				w.WriteStartArray();
				foreach (JSONObject o in list) o.Write(w);
				w.WriteEndArray();
				break;
			case Type.STRING: w.WriteStringValue(str); break;
			case Type.NUMBER:
				if (useInt) w.WriteNumberValue(i);
				else if (n == (long)n) w.WriteNumberValue((long)n);
				else w.WriteRawValue(n.ToString("R", CultureInfo.InvariantCulture));
				break;
			case Type.BOOL: w.WriteBooleanValue(b); break;
			default: w.WriteNullValue(); break;
		}
	}

	public override string ToString() { return print(); }
}
