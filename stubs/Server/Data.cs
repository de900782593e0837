using System.Text.Json.Nodes;

namespace Server;

/// <summary>
/// The JSON files in the data folder. A string "$now" or "$now+N" anywhere in a file reads as the
/// current Unix time (plus N seconds), so timestamps stay in the future.
/// </summary>
public static class Data
{
    public static string Dir;
    public static JsonObject Lib;
    public static Dictionary<int, JsonObject> LibItems = new();

    public static void Init(string dir)
    {
        Dir = dir;
        Lib = Read("assets/lib/lib.json").AsObject();
        foreach (var item in Lib["item"]!.AsArray())
            LibItems[(int)item!["typeId"]!] = item.AsObject();
    }

    public static long Now => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

    public static bool Exists(string relative) => File.Exists(Path.Combine(Dir, relative));

    /// <summary>A fresh copy of the file's JSON with "$now" resolved.</summary>
    public static JsonNode Read(string relative)
    {
        return Resolve(JsonNode.Parse(File.ReadAllText(Path.Combine(Dir, relative))));
    }

    public static JsonNode Resolve(JsonNode node)
    {
        switch (node)
        {
            case JsonObject obj:
                foreach (var key in obj.Select(p => p.Key).ToList())
                    if (NowValue(obj[key]) is { } v) obj[key] = v; else Resolve(obj[key]);
                break;
            case JsonArray arr:
                for (var i = 0; i < arr.Count; i++)
                    if (NowValue(arr[i]) is { } v) arr[i] = v; else Resolve(arr[i]);
                break;
        }
        return node;
    }

    private static JsonNode NowValue(JsonNode node) =>
        node is JsonValue v && v.TryGetValue<string>(out var s) && s.StartsWith("$now")
            ? JsonValue.Create(Now + (s.Length > 4 ? long.Parse(s.Substring(5)) : 0))
            : null;

    public static JsonObject LibItem(int typeId) => LibItems.GetValueOrDefault(typeId);

    /// <summary>The library's items of one type ("hero", "mission", ...).</summary>
    public static IEnumerable<JsonObject> LibOfType(string type) =>
        LibItems.Values.Where(i => (string)i["type"] == type);

    public static int Int(JsonNode node, string key, int def = 0)
    {
        var v = node?[key];
        if (v == null) return def;
        if (v.GetValueKind() == System.Text.Json.JsonValueKind.True) return 1;
        if (v.GetValueKind() == System.Text.Json.JsonValueKind.False) return 0;
        var text = v.ToJsonString().Trim('"');
        return double.TryParse(text, System.Globalization.NumberStyles.Float,
            System.Globalization.CultureInfo.InvariantCulture, out var d) ? (int)d : def;
    }

    public static IEnumerable<JsonObject> Objs(JsonNode node, string key) =>
        node?[key] is JsonArray a ? a.OfType<JsonObject>() : Enumerable.Empty<JsonObject>();
}
