using System.Text.Json.Nodes;

namespace Server;

/// <summary>
/// The PvP arena: each player's arena (place, defenders, shop, log) starts from
/// data/replies/arenaGet.json, arenaGetTargets.json and arenaGetLog.json and is kept in memory.
/// A fight answers the battle of data/arena/pvpData.json with the player's heroes as team 1
/// against the target's as team 2; the attacker always wins (the stand-in plays no battle), moves
/// to the target's place and gets settings.pvpArena.winAward.
/// </summary>
public static class ArenaMethods
{
    private class Arena
    {
        public int Place;
        public long TourneyEnd;
        public JsonObject UserArena;
        public JsonArray Targets;
        public JsonArray Log;
        public int NextLogId;
    }

    private static readonly Dictionary<int, Arena> Arenas = new();

    private static Arena Of(User user)
    {
        if (Arenas.TryGetValue(user.Id, out var a) && a.UserArena != null) return a;
        var get = Data.Read("replies/arenaGet.json");
        a = new Arena
        {
            Place = Data.Int(get, "place"),
            TourneyEnd = Data.Int(get, "tourneyTimestampEnd"),
            UserArena = get["userArena"]!.AsObject(),
            Targets = Data.Read("replies/arenaGetTargets.json")["targets"]!.AsArray(),
            Log = Data.Read("replies/arenaGetLog.json")["log"]!.AsArray(),
        };
        a.NextLogId = a.Log.OfType<JsonObject>().Select(l => Data.Int(l, "id")).DefaultIfEmpty(0).Max() + 1;
        // GAME_SERVER_ARENA_REWARD, a JSON array of items, is the reward waiting from the last tournament.
        var reward = Environment.GetEnvironmentVariable("GAME_SERVER_ARENA_REWARD");
        if (!string.IsNullOrEmpty(reward)) a.UserArena["availableReward"] = JsonNode.Parse(reward);
        Arenas[user.Id] = a;
        return a;
    }

    /// <summary>The arena in full as the "userArena" object of the next stateChanged.</summary>
    private static void PushArena(User user, Arena a)
    {
        var obj = (JsonObject)a.UserArena.DeepClone();
        obj["type"] = "userArena";
        user.PushObject(obj);
    }

    private static JsonObject Settings => Data.Lib["settings"]?["pvpArena"] as JsonObject ?? new JsonObject();

    public static void Register(Dictionary<string, Func<Call, JsonNode>> m)
    {
        m["arenaGet"] = c =>
        {
            var a = Of(c.User);
            var reply = new JsonObject
            {
                ["place"] = a.Place,
                ["tourneyTimestampEnd"] = a.TourneyEnd,
                ["userArena"] = a.UserArena.DeepClone(),
            };
            // The waiting reward is handed out once, when it is shown.
            c.User.Give(Data.Objs(a.UserArena, "availableReward"));
            a.UserArena["availableReward"] = new JsonArray();
            return reply;
        };

        m["arenaGetTargets"] = c => new JsonObject { ["targets"] = Of(c.User).Targets.DeepClone() };
        m["arenaGetLog"] = c => new JsonObject { ["log"] = Of(c.User).Log.DeepClone() };

        m["arenaSetDefenders"] = c =>
        {
            Of(c.User).UserArena["defenders"] = c.Args["heroes"]?.DeepClone() ?? new JsonArray();
            return new JsonObject { ["result"] = true };
        };

        m["arenaAttack"] = c =>
        {
            var a = Of(c.User);
            var target = a.Targets.OfType<JsonObject>().FirstOrDefault(t => Data.Int(t, "userId") == c.Int("userId"));
            if (target == null) return Rpc.Fail("T_ERROR_ARENA_TARGET");
            return Fight(c, a, target, null);
        };

        m["arenaRevenge"] = c =>
        {
            var a = Of(c.User);
            var row = a.Log.OfType<JsonObject>().FirstOrDefault(l => Data.Int(l, "id") == c.Int("revengeId"));
            if (row == null || !(bool)row["canRevenge"]!) return Rpc.Fail("T_ERROR_ARENA_TARGET");
            var result = Fight(c, a, (JsonObject)row.DeepClone(), (JsonArray)row["heroes"]?.DeepClone());
            if (result["winner"] != null) row["canRevenge"] = false;
            return result;
        };

        m["arenaWatchLog"] = c =>
        {
            var row = Of(c.User).Log.OfType<JsonObject>().FirstOrDefault(l => Data.Int(l, "id") == c.Int("logId"));
            if (row == null) return Rpc.Fail("T_ERROR_ARENA_LOG");
            var heroes = row["myHeroes"] as JsonArray ?? new JsonArray(100, 0, 0, 0, 0);
            return new JsonObject
            {
                ["log"] = PvpData(heroes, row["heroes"] as JsonArray ?? new JsonArray(), (bool)row["victory"]!),
                ["winnerTeam"] = (bool)row["victory"]! ? 1 : 2,
                ["placeDiff"] = Data.Int(row, "placeDiff"),
                ["award"] = new JsonArray(),
            };
        };

        m["arenaTop"] = c => Data.Read("replies/arenaTop.json");

        m["arenaBuy"] = c =>
        {
            var a = Of(c.User);
            var lot = Data.Objs(Settings["shop"], "lots").FirstOrDefault(l => Data.Int(l, "id") == c.Int("lotId"));
            var item = a.UserArena["shopItems"]!.AsArray().OfType<JsonObject>().FirstOrDefault(i => Data.Int(i, "id") == c.Int("lotId"));
            // shopItems' amount counts the lot's purchases; a lot bought `limit` times is sold out.
            if (lot == null || item == null || Data.Int(item, "amount") >= Data.Int(lot, "limit"))
                return Rpc.Fail("T_ERROR_ARENA_SOLD");
            if (!c.User.Pay(new[] { new JsonObject { ["typeId"] = 1429, ["amount"] = Data.Int(lot, "cost") } }))
                return Rpc.Fail("T_ERROR_NOT_ENOUGH");
            c.User.Give(Data.Objs(lot, "rewards"));
            item["amount"] = Data.Int(item, "amount") + 1;
            PushArena(c.User, a);
            return new JsonObject();
        };

        m["arenaShopRefresh"] = c =>
        {
            var a = Of(c.User);
            if (!c.User.Pay(Data.Objs(Settings["shop"], "refreshCost"))) return Rpc.Fail("T_ERROR_NOT_ENOUGH");
            // The new shop offers every lot of the library not on offer now, unbought.
            var shown = a.UserArena["shopItems"]!.AsArray().OfType<JsonObject>().Select(i => Data.Int(i, "id")).ToHashSet();
            var lots = Data.Objs(Settings["shop"], "lots").Select(l => Data.Int(l, "id")).ToList();
            var next = lots.Where(id => !shown.Contains(id)).ToList();
            if (next.Count == 0) next = lots;
            a.UserArena["shopItems"] = new JsonArray(next.Select(id => (JsonNode)new JsonObject { ["id"] = id, ["amount"] = 0 }).ToArray());
            a.UserArena["shopUpdateTimestamp"] = Data.Now + 86400;
            PushArena(c.User, a);
            return new JsonObject();
        };
    }

    /// <summary>A fight with the target; the attacker wins, takes the target's place when it is better.</summary>
    private static JsonObject Fight(Call c, Arena a, JsonObject target, JsonArray targetHeroes)
    {
        if (!c.User.Pay(Data.Objs(Settings, "pvpCost"))) return Rpc.Fail("T_ERROR_NOT_ENOUGH");
        var heroes = c.Args["heroes"] as JsonArray ?? new JsonArray();
        var newPlace = Math.Min(a.Place == 0 ? int.MaxValue : a.Place, Data.Int(target, "place"));
        var placeDiff = a.Place == 0 ? 0 : a.Place - newPlace;
        a.Place = newPlace;
        // winAward's items have a fixed amount {type:"fixed", value}.
        var award = c.User.Give(Data.Objs(Settings["winAward"], "items").Select(i => new JsonObject
        {
            ["typeId"] = Data.Int(i, "typeId"), ["amount"] = Data.Int(i["amount"], "value"),
        }));
        a.Log.Insert(0, new JsonObject
        {
            ["id"] = a.NextLogId++, ["victory"] = true, ["placeDiff"] = placeDiff, ["timestamp"] = Data.Now,
            ["level"] = Data.Int(target, "level"), ["name"] = (string)target["name"], ["might"] = Data.Int(target, "might"),
            ["place"] = Data.Int(target, "place"), ["version"] = Data.Int(c.Args, "version"), ["canRevenge"] = false,
            ["heroes"] = (targetHeroes ?? target["heroes"])?.DeepClone(), ["myHeroes"] = heroes.DeepClone(),
        });
        PushArena(c.User, a);
        return new JsonObject
        {
            ["winner"] = 1, ["newPlace"] = newPlace, ["placeDiff"] = placeDiff, ["award"] = award,
            ["pvpData"] = PvpData(heroes, (targetHeroes ?? target["heroes"] as JsonArray) ?? new JsonArray(), true),
        };
    }

    /// <summary>
    /// data/arena/pvpData.json with one fighter per hero id: team 1 (the player) on the bottom rows,
    /// team 2 on the top rows, slots 0-1 the front line, 2-4 the back line. The winning side gets the
    /// file's strong "attacker" stats, the other side its weak "defender" stats.
    /// </summary>
    private static JsonNode PvpData(JsonArray mine, JsonArray theirs, bool mineWins)
    {
        var data = Data.Read("arena/pvpData.json").AsObject();
        var fighters = new JsonArray();
        int[] xs = { 1, 3, 0, 2, 4 };
        var order = 0;
        foreach (var (heroes, team) in new[] { (mine, 1), (theirs, 2) })
        {
            var template = data[(team == 1) == mineWins ? "attacker" : "defender"]!;
            for (var i = 0; i < Math.Min(5, heroes.Count); i++)
            {
                var id = heroes[i] == null ? 0 : (int)heroes[i].GetValue<double>();
                if (id == 0) continue;
                var f = template.DeepClone().AsObject();
                f["typeId"] = id;
                f["team"] = team;
                f["turnOrder"] = order++;
                f["x"] = xs[i];
                f["y"] = team == 1 ? (i < 2 ? 5 : 6) : (i < 2 ? 1 : 0);
                fighters.Add(f);
            }
        }
        data.Remove("attacker");
        data.Remove("defender");
        data["fighters"] = fighters;
        return data;
    }
}
