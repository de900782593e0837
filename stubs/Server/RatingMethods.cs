using System.Text.Json.Nodes;

namespace Server;

/// <summary>
/// Ratings: data/replies/getTop.json holds one reply per top and period, "<top>.<type>" or
/// "<top>.lastweek" when previous is true (e.g. "mission.week", "might.all"); others answer no rows
/// (myPlace -1). A row's userId "$me" and name "$name" read as the asking player's. getAllianceTop
/// answers its file as it is.
/// </summary>
public static class RatingMethods
{
    public static void Register(Dictionary<string, Func<Call, JsonNode>> m)
    {
        m["getTop"] = c =>
        {
            var period = Data.Int(c.Args, "previous") == 1 ? "lastweek" : (string)c.Args["type"];
            var reply = Data.Read("replies/getTop.json")[(string)c.Args["top"] + "." + period] ?? new JsonObject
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
