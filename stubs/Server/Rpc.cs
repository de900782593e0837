using System.Text.Json.Nodes;

namespace Server;

public class Call
{
    public string Name;
    public JsonObject Args;
    public User User;
    public int Int(string key) => Data.Int(Args, key);
}

/// <summary>
/// The batch protocol of src/api/Phoenix.cs: {"calls":[{name, arguments, id}]} in,
/// {"success":true,"result":[{id, response}]} out, each id answered, and a pushed
/// {id:0, name:"stateChanged", response:{items}} when a call changed the player's items.
/// </summary>
public static class Rpc
{
    private static readonly HashSet<string> NoAuth = new() { "indexer", "register", "wipe" };
    // The calls run under its lock, as does what reads their state from another thread.
    internal static readonly Dictionary<string, Func<Call, JsonNode>> Methods = new();

    // GAME_SERVER_REPLIES, e.g. {"getAllianceTop":{"errorKey":"T_ERROR_X"}}: those methods answer
    // that JSON ("$now" resolved as in the data files) instead of their usual reply.
    private static readonly string Replies = Environment.GetEnvironmentVariable("GAME_SERVER_REPLIES");

    static Rpc()
    {
        StartMethods.Register(Methods);
        HeroMethods.Register(Methods);
        MissionMethods.Register(Methods);
        ShopMethods.Register(Methods);
        SocialMethods.Register(Methods);
        QuestMethods.Register(Methods);
        ClanMethods.Register(Methods);
        ArenaMethods.Register(Methods);
        RatingMethods.Register(Methods);
        VideoMethods.Register(Methods);
    }

    public static (int, string) HandleBatch(string body, string userId, string secret)
    {
        var calls = JsonNode.Parse(body)!["calls"]!.AsArray();
        var names = calls.Select(c => (string)c!["name"]).ToList();
        Console.WriteLine("rpc " + string.Join(", ", names) + " " + body);

        if (names.Contains("indexer") && Environment.GetEnvironmentVariable("GAME_SERVER_FORCE_UPDATE") == "1")
            return (426, "Upgrade Required");

        User user = null;
        if (!names.All(NoAuth.Contains))
        {
            user = Users.Find(userId, secret);
            if (user == null) return (403, "bad X-User-Id / X-Secret");
        }

        var results = new JsonArray();
        lock (Methods)
        {
            foreach (var c in calls)
            {
                var call = new Call
                {
                    Name = (string)c!["name"],
                    Args = c["arguments"] as JsonObject ?? new JsonObject(),
                    User = user,
                };
                JsonNode response;
                if (!string.IsNullOrEmpty(Replies) && Data.Resolve(JsonNode.Parse(Replies))![call.Name] is { } fixedReply)
                    response = fixedReply.DeepClone();
                else if (Methods.TryGetValue(call.Name, out var method))
                    response = method(call);
                else if (Data.Exists("replies/" + call.Name + ".json"))
                    response = Data.Read("replies/" + call.Name + ".json");
                else
                    response = new JsonObject { ["result"] = true };
                results.Add(new JsonObject { ["id"] = (int)c["id"]!, ["response"] = response ?? new JsonObject() });
            }

            var changes = user?.TakeChanges();
            if (changes != null)
                results.Add(new JsonObject { ["id"] = 0, ["name"] = "stateChanged", ["response"] = changes });
        }

        var reply = new JsonObject { ["success"] = true, ["result"] = results }.ToJsonString();
        Console.WriteLine("  -> " + (reply.Length > 400 ? reply.Substring(0, 400) + "..." : reply));
        return (200, reply);
    }

    /// <summary>The reply of a call that changed nothing because the player was short of something.</summary>
    public static JsonObject Fail(string errorKey) =>
        new() { ["result"] = false, ["success"] = false, ["errorKey"] = errorKey };

    public static JsonObject Ok() => new() { ["result"] = true, ["success"] = true };
}
