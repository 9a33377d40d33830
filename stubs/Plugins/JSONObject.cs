// Replacement of the JSONObject library, over System.Text.Json: only the members the game calls.
using System.Text.Json;
using System.Text.Json.Nodes;

public class JSONObject
{
    readonly JsonNode node;
    JSONObject(JsonNode node) { this.node = node; }

    public static JSONObject Create(string json) { return new JSONObject(JsonNode.Parse(json)); }

    public bool HasField(string name) { return node is JsonObject o && o.ContainsKey(name); }

    /// <summary>The field's value, or null when the object lacks it.</summary>
    public JSONObject this[string name] { get { return HasField(name) ? new JSONObject(node[name]) : null; } }

    public string str { get { return node is JsonValue v && v.GetValueKind() == JsonValueKind.String ? v.GetValue<string>() : null; } }

    public float f { get { return node is JsonValue v && v.GetValueKind() == JsonValueKind.Number ? v.GetValue<float>() : 0f; } }

    public override string ToString() { return node == null ? "null" : node.ToJsonString(); }
}
