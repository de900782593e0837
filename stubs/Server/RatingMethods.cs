using System.Text.Json.Nodes;

namespace Server;

/// <summary>
/// Ratings: data/replies/getTop.json holds one reply per top ("mission", "might", "arena"),
/// getAllianceTop.json the clan top; week, last week and all time answer the same rows. A row's
/// userId "$me" and name "$name" read as the asking player's.
/// </summary>
public static class RatingMethods
{
    public static void Register(Dictionary<string, Func<Call, JsonNode>> m)
    {
        m["getTop"] = c =>
        {
            var reply = Data.Read("replies/getTop.json")[(string)c.Args["top"] ?? ""] ?? new JsonObject
            {
                ["myPlace"] = -1, ["top"] = new JsonArray(),
            };
            foreach (var row in Data.Objs(reply, "top"))
            {
                if (row["userId"]?.ToJsonString() == "\"$me\"") row["userId"] = c.User.Id;
                if (row["name"]?.ToJsonString() == "\"$name\"") row["name"] = c.User.Name;
            }
            return reply.DeepClone();
        };
    }
}
