// Stand-in for SimpleJSON, handing on to System.Text.Json.
using System.Text.Json;

namespace SimpleJSON;

public class JSONNode
{
    protected readonly JsonElement element;

    public JSONNode(JsonElement element) => this.element = element;

    public JSONNode this[int index] => new(element[index]);

    /// <summary>
    /// Wraps even a non-array; SimpleJSON gives null then.
    /// </summary>
    public JSONArray AsArray => new(element);

    public static implicit operator string(JSONNode node) => node.element.ToString();

    public static implicit operator double(JSONNode node) => node.element.GetDouble();
}

public class JSONArray : JSONNode
{
    public JSONArray(JsonElement element) : base(element) { }

    public int Count => element.GetArrayLength();
}

public static class JSON
{
    public static JSONNode Parse(string json) => new(JsonDocument.Parse(json).RootElement);
}
