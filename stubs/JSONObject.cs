// Stand-in for JSONObject, the JSON parser that the scripts use: a small working replacement that
// hands on to System.Text.Json.
using System.Text.Json.Nodes;

/// <summary>
/// A node of a parsed JSON tree; setting n writes the number back into the tree.
/// </summary>
public class JSONObject
{
	JsonNode node;
	
	public JSONObject(string text)
	{
		node = JsonNode.Parse(text);
	}
	
	JSONObject(JsonNode node)
	{
		this.node = node;
	}
	
	public JSONObject this[string key]
	{
		get { return new JSONObject(node[key]); }
	}
	
	public JSONObject this[int index]
	{
		get { return new JSONObject(node[index]); }
	}
	
	public float n
	{
		get { return node.GetValue<float>(); }
		set
		{
			JsonNode number = JsonValue.Create(value);
			node.ReplaceWith(number);
			node = number;
		}
	}
	
	/// <summary>
	/// The whole tree as JSON text.
	/// </summary>
	public string print()
	{
		return node.Root.ToJsonString();
	}
}
