// Stand-in for the MiniJSON copy the PelraRel SDK expects (PelraRel.MiniJSON.Json): a small JSON reader over System.Text.Json.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace PelraRel.MiniJSON
{
    public static class Json
    {
        // Objects -> Dictionary<string, object>, arrays -> List<object>, integers -> long, other numbers -> double;
        // malformed text gives null.
        public static object Deserialize(string json)
        {
            if (json == null)
            {
                return null;
            }
            try
            {
                using (var document = JsonDocument.Parse(json))
                {
                    return Value(document.RootElement);
                }
            }
            catch (JsonException)
            {
                return null;
            }
        }

        static object Value(JsonElement e)
        {
            long l;
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    return e.EnumerateObject().ToDictionary(p => p.Name, p => Value(p.Value));
                case JsonValueKind.Array:
                    return e.EnumerateArray().Select(Value).ToList();
                case JsonValueKind.String:
                    return e.GetString();
                case JsonValueKind.Number:
                    // An exponent or an integer beyond long gives a double here; MiniJSON reads
                    // any number without a point as long, giving 0 when that fails.
                    return e.TryGetInt64(out l) ? (object)l : e.GetDouble();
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
