using System.Text.Json.Nodes;

namespace Server;

/// <summary>
/// Chat: each channel's history is data/chat.json's ("global", "local"; "clan" for every clan) and
/// the messages sent to it since, kept in memory.
/// </summary>
public static class SocialMethods
{
    private static readonly Dictionary<string, JsonArray> History = new();

    public static void Register(Dictionary<string, Func<Call, JsonNode>> m)
    {
        m["chatList"] = c => new JsonObject { ["messages"] = Channel(c, (string)c.Args["chat"] ?? "").DeepClone() };

        m["chatMessage"] = c => new JsonObject { ["message"] = Send(c, Data.Int(c.Args, "local") == 1 ? "local" : "global") };

        // Read raw (clan chat) and as {info} (AllianceChatMessage): one reply serves both.
        m["allianceChatMessage"] = c =>
        {
            var reply = Data.Read("replies/allianceInfo.json").AsObject();
            return new JsonObject
            {
                ["message"] = Send(c, "clan"),
                ["info"] = reply["alliance"]?.DeepClone() ?? new JsonObject(),
            };
        };
    }

    /// <summary>The history of the chat asked; "clan" is the player's clan's.</summary>
    private static JsonArray Channel(Call c, string chat)
    {
        var key = chat == "clan" ? "clan." + ClanMethods.Own(c.User) : chat;
        if (!History.TryGetValue(key, out var list))
            History[key] = list = (JsonArray)(Data.Read("chat.json")[chat]?.DeepClone() ?? new JsonArray());
        return list;
    }

    /// <summary>Puts the sent message into the chat's history; answers its {msg, ts}.</summary>
    private static JsonObject Send(Call c, string chat)
    {
        var message = new JsonObject { ["msg"] = c.Args["msg"]?.DeepClone(), ["ts"] = Data.Now };
        var kept = (JsonObject)message.DeepClone();
        kept["type"] = "msg";
        kept["id"] = c.Args["id"]?.DeepClone();
        kept["user"] = ClanMethods.Profile(c.User.Id);
        Channel(c, chat).Add(kept);
        return message;
    }
}
