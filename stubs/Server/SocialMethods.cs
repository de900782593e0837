using System.Text.Json.Nodes;

namespace Server;

/// <summary>
/// Chat, clan and arena: there are no other players here, so most answers are the fixed files in
/// data/replies/; these few echo what the player sent.
/// </summary>
public static class SocialMethods
{
    public static void Register(Dictionary<string, Func<Call, JsonNode>> m)
    {
        m["chatMessage"] = c => new JsonObject
        {
            ["message"] = new JsonObject { ["msg"] = c.Args["msg"]?.DeepClone(), ["ts"] = Data.Now },
        };

        // Read raw (clan chat) and as {info} (AllianceChatMessage): one reply serves both.
        m["allianceChatMessage"] = c =>
        {
            var reply = Data.Read("replies/allianceInfo.json").AsObject();
            return new JsonObject
            {
                ["message"] = new JsonObject { ["msg"] = c.Args["msg"]?.DeepClone(), ["ts"] = Data.Now },
                ["info"] = reply["alliance"]?.DeepClone() ?? new JsonObject(),
            };
        };

        m["arenaSetDefenders"] = c =>
        {
            c.User.Rest["defenders"] = c.Args["heroes"]?.DeepClone();
            return Rpc.Ok();
        };

        m["arenaGet"] = c =>
        {
            var reply = Data.Read("replies/arenaGet.json");
            if (c.User.Rest["defenders"] is JsonArray d) reply["userArena"]!["defenders"] = d.DeepClone();
            // GAME_SERVER_ARENA_REWARD, a JSON array of items, is the reward waiting from the last tournament.
            var reward = Environment.GetEnvironmentVariable("GAME_SERVER_ARENA_REWARD");
            if (!string.IsNullOrEmpty(reward)) reply["userArena"]!["availableReward"] = JsonNode.Parse(reward);
            return reply;
        };
    }
}
