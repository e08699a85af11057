// Stand-in for the ANMiniJSON (MiniJSON) parser of the AndroidNative plug-in: Json.Deserialize, parsed by System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

namespace ANMiniJSON
{
public static class Json
{
    /// <summary>
    /// Returns Dictionary&lt;string, object&gt;, List&lt;object&gt;, string, long, double, bool or null;
    /// null for text that is not JSON.
    /// </summary>
    public static object Deserialize(string json)
    {
        if (json == null)
        {
            return null;
        }

        try
        {
            using (JsonDocument document = JsonDocument.Parse(json))
            {
                return Convert(document.RootElement);
            }
        }
        catch (JsonException)
        {
            return null;
        }
    }

    private static object Convert(JsonElement element)
    {
        switch (element.ValueKind)
        {
            case JsonValueKind.Object:
                var dictionary = new Dictionary<string, object>();
                foreach (JsonProperty property in element.EnumerateObject())
                {
                    dictionary[property.Name] = Convert(property.Value);
                }
                return dictionary;
            case JsonValueKind.Array:
                var list = new List<object>();
                foreach (JsonElement item in element.EnumerateArray())
                {
                    list.Add(Convert(item));
                }
                return list;
            case JsonValueKind.String:
                return element.GetString();
            case JsonValueKind.Number:
                // As MiniJSON: a number without '.', 'e' or 'E' is a long, any other a double.
                long integral;
                if (element.GetRawText().IndexOfAny(new[] { '.', 'e', 'E' }) < 0 && element.TryGetInt64(out integral))
                {
                    return integral;
                }
                return element.GetDouble();
            case JsonValueKind.True:
                return true;
            case JsonValueKind.False:
                return false;
            default:
                return null;
        }
    }
}
}
