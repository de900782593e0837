using System.Text.Json.Nodes;

namespace Server;

/// <summary>
/// Missions and stages. missionStart answers the battle config of data/missions/<missionId>.json
/// (else default.json) plus attemptId and the mission's stageId, and takes the attempt cost.
/// missionEnd replays the moves sent on the attempt's battle config and answers victory when they
/// win it; a victory gives the mission's rewards (each reward's min) and marks it completed.
/// </summary>
public static class MissionMethods
{
    private static int _nextAttempt = 1;
    private static readonly Dictionary<int, int> Attempts = new();
    private static readonly Dictionary<int, JsonNode> Configs = new();

    public static void Register(Dictionary<string, Func<Call, JsonNode>> m)
    {
        m["missionStart"] = c => Start(c, c.Int("missionId"));
        m["missionTest"] = c => Start(c, c.Int("missionId"));
        m["attackSlot"] = c => Start(c, c.User.Get(c.Int("slotId"), "missionId"));
        m["missionEnd"] = End;

        m["unlockStage"] = c =>
        {
            var id = c.Int("stageId");
            if (!c.User.Pay(Data.Objs(Data.LibItem(id), "unlockCost"))) return Rpc.Fail("T_ERROR_NOT_ENOUGH");
            c.User.Set(id, "unlocked", 1);
            return Rpc.Ok();
        };

        // Speeding up a slot refills it now; the gems for it are the slot's own business.
        m["accelerateStageSlot"] = c =>
        {
            var id = c.Int("slotId");
            c.User.Set(id, "refillTimestamp", Data.Now);
            return Rpc.Ok();
        };
    }

    private static JsonNode Start(Call c, int missionId)
    {
        var lib = Data.LibItem(missionId);
        if (!c.User.Pay(Data.Objs(lib, "attemptCost"))) return Rpc.Fail("T_ERROR_NOT_ENOUGH");

        var file = "missions/" + missionId + ".json";
        var config = Data.Read(Data.Exists(file) ? file : "missions/default.json").AsObject();
        var attemptId = _nextAttempt++;
        Attempts[attemptId] = missionId;
        Configs[attemptId] = config.DeepClone();
        config["attemptId"] = attemptId;
        if (config["stageId"] == null && lib?["stageId"] != null) config["stageId"] = lib["stageId"]!.DeepClone();
        return config;
    }

    private static JsonNode End(Call c)
    {
        var missionId = Attempts.GetValueOrDefault(c.Int("attemptId"));
        var lib = Data.LibItem(missionId);
        var victory = c.Args["moves"] is JsonArray moves && Configs.TryGetValue(c.Int("attemptId"), out var config)
            && Replay(config, moves.Select(m => (string)m));

        var reward = new JsonArray();
        if (victory && lib != null)
        {
            reward = c.User.Give(Data.Objs(lib, "rewards"));
            c.User.Set(missionId, "completed", 1);
        }

        var objectives = new JsonArray();
        var goals = Data.Objs(lib, "goals").ToList();
        for (var i = 0; i < goals.Count; i++)
        {
            var count = Data.Int(goals[i], "amount", 1);
            objectives.Add(new JsonObject
            {
                ["assetKey"] = goals[i]["assetKey"]?.DeepClone(),
                ["progress"] = victory ? count : 0,
                ["count"] = count,
                ["isMain"] = goals[i]["isMain"]?.DeepClone() ?? i == 0,
            });
        }

        return new JsonObject
        {
            ["victory"] = victory,
            ["reward"] = reward,
            ["bonus"] = new JsonObject { ["state"] = 0, ["reward"] = new JsonArray() },
            ["objectives"] = objectives,
        };
    }

    private static readonly object Engine = new();

    /// <summary>True when the moves win the battle of this config. The engine keeps its battle in statics: one at a time.</summary>
    private static bool Replay(JsonNode config, IEnumerable<string> moves)
    {
        lock (Engine)
        {
            var engine = new coregame.engine.CoreEngine(utils.SimpleJSON.JSON.Parse(config.ToJsonString()));
            engine.SetRenderer(new coregame.cli.CliRenderer());
            engine.Start();
            foreach (var move in moves)
                engine.FeedPlayerInput(coregame.engine.input.PlayerInput.FromCode(move));
            return engine.GetJsonStatistics().Contains("\"status\":\"victory\"");
        }
    }
}
