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
        // The history of data/chat.json for the chat asked ("global", "local" or "clan").
        m["chatList"] = c => new JsonObject
        {
            ["messages"] = Data.Read("chat.json")[(string)c.Args["chat"] ?? ""]?.DeepClone() ?? new JsonArray(),
        };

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
    }
}
