using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace Server;

/// <summary>
/// Clans: the clans of data/clans.json (other players, who never act) plus those the players
/// create, kept in memory. A player is in at most one clan; a request to join or invite is only
/// answered, nobody joins by it. Each player's mailbox starts as data/replies/mailbox.json; accepting
/// a clan's invitation there joins that clan, a user's request adds that user to the player's clan,
/// and the clan's players get it pushed. userInfo: the server's players from their state, others from
/// their clans.json or getTop.json row. Daily help: a player sends help to every other member once
/// and farms data/replies/allianceDailyHelpFarm.json once; both push the new help state.
/// </summary>
public static class ClanMethods
{
    private static readonly Dictionary<int, JsonObject> Clans = new();
    private static readonly Dictionary<int, int> ClanOf = new();
    private static readonly Dictionary<int, JsonObject> Help = new();
    private static readonly Dictionary<int, JsonArray> Mail = new();
    private static int _nextId = 100;

    public static void Register(Dictionary<string, Func<Call, JsonNode>> m)
    {
        foreach (var clan in Data.Read("clans.json").AsArray().OfType<JsonObject>())
            Clans[Data.Int(clan, "id")] = clan;

        m["allianceInfo"] = c => new JsonObject
        {
            ["alliance"] = Info(c.User, c.Args["allianceId"] != null ? c.Int("allianceId") : Own(c.User)),
        };

        m["allianceSearch"] = c =>
        {
            var term = ((string)c.Args["title"] ?? "").Trim();
            var list = new JsonArray();
            foreach (var clan in Clans.Values.Where(k => ((string)k["title"]).Contains(term, StringComparison.OrdinalIgnoreCase)))
                list.Add(new JsonObject
                {
                    ["id"] = clan["id"]!.DeepClone(), ["level"] = clan["level"]!.DeepClone(),
                    ["title"] = clan["title"]!.DeepClone(), ["flag"] = clan["flag"]!.DeepClone(),
                    ["open"] = clan["open"]!.DeepClone(), ["membersCount"] = Members(clan).Count,
                    ["requirementLevel"] = clan["requirementLevel"]!.DeepClone(),
                });
            return new JsonObject { ["list"] = list };
        };

        m["allianceCreate"] = c =>
        {
            var title = (string)c.Args["title"] ?? "";
            if (Own(c.User) != 0) return Error("T_ERROR_ALLIANCE_ALREADY_IN");
            if (!Valid(title, "title") || !Valid((string)c.Args["description"] ?? "", "description"))
                return Error("T_WND_CLAN_WRONG_INPUT");
            if (Clans.Values.Any(k => string.Equals((string)k["title"], title, StringComparison.OrdinalIgnoreCase)))
                return Error("T_ERROR_ALLIANCE_NAME_TAKEN");
            if (!c.User.Pay(Data.Objs(Data.Lib["settings"], "allianceCreateCost"))) return Error("T_ERROR_NOT_ENOUGH");
            var id = _nextId++;
            Clans[id] = new JsonObject
            {
                ["id"] = id, ["flag"] = (string)c.Args["flag"] ?? "0", ["title"] = title,
                ["description"] = c.Args["description"]?.DeepClone(), ["open"] = Data.Int(c.Args, "open") == 1,
                ["score"] = 0, ["level"] = 1, ["requirementLevel"] = Math.Max(1, c.Int("requirementLevel")),
                ["members"] = new JsonArray(new JsonObject { ["id"] = c.User.Id, ["allianceRole"] = 255 }),
            };
            ClanOf[c.User.Id] = id;
            return new JsonObject { ["alliance"] = Info(c.User, id) };
        };

        m["allianceEdit"] = c =>
        {
            var clan = Clans.GetValueOrDefault(Own(c.User));
            if (clan == null || Role(clan, c.User.Id) != 255) return Error("T_ERROR_ALLIANCE_NOT_LEADER");
            foreach (var (key, value) in c.Args.ToList())
            {
                if ((key == "title" || key == "description") && !Valid((string)value ?? "", key))
                    return Error("T_WND_CLAN_WRONG_INPUT");
                if (key is "title" or "description" or "flag" or "open" or "requirementLevel")
                    clan[key] = value?.DeepClone();
            }
            return new JsonObject { ["alliance"] = Info(c.User, Data.Int(clan, "id")) };
        };

        m["allianceLeave"] = c =>
        {
            var clan = Clans.GetValueOrDefault(Own(c.User));
            if (clan != null) Members(clan).Remove(Members(clan).First(x => Data.Int(x, "id") == c.User.Id));
            ClanOf.Remove(c.User.Id);
            return new JsonObject();
        };

        m["allianceRemove"] = c =>
        {
            var id = Own(c.User);
            if (Clans.TryGetValue(id, out var clan) && Role(clan, c.User.Id) == 255)
            {
                Clans.Remove(id);
                foreach (var k in ClanOf.Where(p => p.Value == id).Select(p => p.Key).ToList()) ClanOf.Remove(k);
            }
            return new JsonObject();
        };

        m["allianceDismissMember"] = c =>
        {
            var clan = Clans.GetValueOrDefault(Own(c.User));
            var member = Member(clan, c.Int("userId"));
            if (member != null && Role(clan, c.User.Id) == 255) Members(clan).Remove(member);
            PushClan(Own(c.User), 0);
            return new JsonObject();
        };

        m["allianceRequest2a"] = c => new JsonObject();
        m["allianceRequest2u"] = c => new JsonObject();

        m["mailbox"] = c =>
        {
            var reply = Data.Read("replies/mailbox.json");
            reply["data"]!["data"]!["list"] = MailOf(c.User.Id).DeepClone();
            return reply;
        };
        m["allianceAccept"] = c => Answer(c, true);
        m["allianceDecline"] = c => Answer(c, false);
        m["userInfo"] = c => Profile(c.Int("userId"));

        m["allianceDailyHelp"] = c => new JsonObject { ["type"] = "ally.helpChanged", ["data"] = HelpOf(c.User).DeepClone() };

        m["allianceDailyHelpSend"] = c =>
        {
            var clan = Clans.GetValueOrDefault(Own(c.User));
            if (clan == null) return Error("T_ERROR_ALLIANCE_NOT_IN");
            var help = HelpOf(c.User);
            help["sent"] = new JsonArray(Members(clan).Select(x => Data.Int(x, "id")).Where(i => i != c.User.Id)
                .Select(i => (JsonNode)i).ToArray());
            PushHelp(c.User);
            return new JsonObject();
        };

        m["allianceDailyHelpFarm"] = c =>
        {
            var help = HelpOf(c.User);
            if (!(bool)help["canFarm"]!) return Error("T_ERROR_ALLIANCE_HELP_FARMED");
            var given = c.User.Give(Data.Read("replies/allianceDailyHelpFarm.json").AsArray().OfType<JsonObject>());
            help["farmed"] = Data.Int(help, "farmed") + 1;
            help["canFarm"] = false;
            PushHelp(c.User);
            return given;
        };
    }

    /// <summary>The id of the player's clan, or 0.</summary>
    public static int Own(User user) => ClanOf.GetValueOrDefault(user.Id);

    private static JsonArray Members(JsonObject clan) => clan["members"]!.AsArray();

    private static JsonObject Member(JsonObject clan, int userId) =>
        clan == null ? null : Members(clan).FirstOrDefault(x => Data.Int(x, "id") == userId) as JsonObject;

    private static int Role(JsonObject clan, int userId) => Data.Int(Member(clan, userId), "allianceRole");

    private static JsonArray MailOf(int userId)
    {
        if (!Mail.TryGetValue(userId, out var list))
            Mail[userId] = list = (JsonArray)Data.Read("replies/mailbox.json")["data"]!["data"]!["list"]!.DeepClone();
        return list;
    }

    /// <summary>The request in the player's mailbox with the asked requestId and by, or null.</summary>
    private static JsonNode Request(int userId, JsonNode asked) =>
        MailOf(userId).FirstOrDefault(r => Data.Int(r, "requestId") == Data.Int(asked, "requestId") && (string)r!["by"] == (string)asked["by"]);

    /// <summary>Whether the player's mailbox still holds this request (same requestId and by).</summary>
    public static bool InMail(int userId, JsonNode request)
    {
        lock (Rpc.Methods) return Request(userId, request) != null;
    }

    /// <summary>allianceAccept / allianceDecline {requestId, by}: the request leaves the mailbox.</summary>
    private static JsonNode Answer(Call c, bool accept)
    {
        var request = Request(c.User.Id, c.Args);
        if (request == null) return Error("T_ERROR_ALLIANCE_REQUEST_NOT_FOUND");
        var byUser = (string)request["by"] == "user";
        var clan = Clans.GetValueOrDefault(byUser ? Own(c.User) : Data.Int(request, "allianceId"));
        if (accept && byUser && Role(clan, c.User.Id) != 255) return Error("T_ERROR_ALLIANCE_NOT_LEADER");
        if (accept && !byUser && (clan == null || Own(c.User) != 0)) return Error("T_ERROR_ALLIANCE_ALREADY_IN");
        MailOf(c.User.Id).Remove(request);
        if (!accept) return new JsonObject();
        // The one who joins leaves the clan they were in, keeping their row.
        var id = byUser ? Data.Int(request, "userId") : c.User.Id;
        var row = Clans.Values.Select(k => Member(k, id)).FirstOrDefault(x => x != null);
        row?.Parent!.AsArray().Remove(row);
        row ??= new JsonObject { ["id"] = id };
        row["allianceRole"] = 0;
        Members(clan).Add(row);
        if (!byUser) ClanOf[id] = Data.Int(clan, "id");
        PushClan(Data.Int(clan, "id"), id);
        return new JsonObject();
    }

    /// <summary>Pushes the clan to its players: ally.joined to the one who joined, ally.changed to the others.</summary>
    private static void PushClan(int clanId, int joined)
    {
        foreach (var id in ClanOf.Where(p => p.Value == clanId).Select(p => p.Key))
            Push.To(id, new JsonObject
            {
                ["m"] = id == joined ? "ally.joined" : "ally.changed", ["d"] = new JsonObject { ["data"] = Info(null, clanId) },
            });
    }

    /// <summary>The userInfo reply (also a chat message's user) for the player of this id.</summary>
    public static JsonObject Profile(int id)
    {
        var clan = Clans.Values.FirstOrDefault(k => Member(k, id) != null);
        var user = Users.Get(id);
        var info = user != null
            ? new JsonObject
            {
                ["name"] = user.Name, ["level"] = user.Get(6),
                ["heroes"] = new JsonArray(user.Items.Values
                    .Where(i => (string)Data.LibItem(Data.Int(i, "typeId"))?["type"] == "hero" && Data.Int(i, "level") > 0)
                    .Select(i => (JsonNode)new JsonObject { ["typeId"] = Data.Int(i, "typeId"), ["level"] = Data.Int(i, "level") }).ToArray()),
            }
            : (JsonObject)(Member(clan, id) ?? Data.Read("replies/getTop.json").AsObject()
                .SelectMany(t => Data.Objs(t.Value, "top")).FirstOrDefault(r => Data.Int(r, "userId") == id))?.DeepClone();
        if (info == null) return Error("T_ERROR_USER_NOT_FOUND");
        info["id"] = id;
        info["allianceId"] = Data.Int(clan, "id");
        info["allianceRole"] = Role(clan, id);
        info["emblem"] = clan?["flag"]?.DeepClone() ?? "-1";
        info["allianceName"] = clan?["title"]?.DeepClone();
        return info;
    }

    /// <summary>The clan as allianceInfo shows it: the players' own rows filled from their state.</summary>
    private static JsonNode Info(User asker, int id)
    {
        if (!Clans.TryGetValue(id, out var clan)) return null;
        var info = (JsonObject)clan.DeepClone();
        foreach (var member in info["members"]!.AsArray().OfType<JsonObject>())
        {
            var user = Users.Get(Data.Int(member, "id"));
            if (user == null) continue;
            member["name"] = user.Name;
            member["level"] = user.Get(6);
            member["heroes"] ??= new JsonArray();
            member["scoreWeek"] ??= 0;
            member["scoreAll"] ??= 0;
        }
        info["membersCount"] = info["members"]!.AsArray().Count;
        return info;
    }

    private static bool Valid(string text, string what)
    {
        var v = Data.Lib["settings"]?["allianceInputValidate"];
        var min = Data.Int(v, what + "MinLength");
        var max = Data.Int(v, what + "MaxLength", int.MaxValue);
        var allowed = (string)v?["allowedCharacters"];
        return text.Length >= min && text.Length <= max
               && (string.IsNullOrEmpty(allowed) || Regex.IsMatch(text, "^[" + allowed + "]*$"));
    }

    private static JsonObject HelpOf(User user)
    {
        if (!Help.TryGetValue(user.Id, out var help))
            Help[user.Id] = help = new JsonObject
            {
                ["sent"] = new JsonArray(), ["nextUpdateTimestamp"] = Data.Now + 86400, ["farmed"] = 0, ["canFarm"] = true,
            };
        return help;
    }

    private static void PushHelp(User user) =>
        user.PushObject(new JsonObject { ["type"] = "ally.helpChanged", ["data"] = HelpOf(user).DeepClone() });

    private static JsonObject Error(string key) =>
        new() { ["errorKey"] = key, ["errorKeyParams"] = new JsonArray() };
}
