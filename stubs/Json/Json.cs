// Stand-in for the MiniJSON-style Json class: decodes with System.Text.Json into Hashtable, ArrayList, string, double, bool and null.
using System.Collections;
using System.Text.Json;

public class Json
{
    // Returns null when the text is not valid JSON
    public static object jsonDecode(string json)
    {
        if (json == null) return null;
        try
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                return ToValue(doc.RootElement);
            }
        }
        catch (JsonException)
        {
            return null;
        }
    }

    static object ToValue(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object:
                Hashtable ht = new Hashtable();
                foreach (JsonProperty p in e.EnumerateObject()) ht[p.Name] = ToValue(p.Value);
                return ht;
            case JsonValueKind.Array:
                ArrayList list = new ArrayList();
                foreach (JsonElement item in e.EnumerateArray()) list.Add(ToValue(item));
                return list;
            case JsonValueKind.String: return e.GetString();
            case JsonValueKind.Number: return e.GetDouble();
            case JsonValueKind.True: return true;
            case JsonValueKind.False: return false;
            default: return null;
        }
    }
}
