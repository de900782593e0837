using System.Text.Json.Nodes;

namespace Server;

/// <summary>
/// The daily bonus and the daily quests, one state per player, started from data/replies/dailyBonus.json
/// and dailyQuest.json. GAME_SERVER_DAILY_BONUS / GAME_SERVER_DAILY_QUEST, a JSON object, replace
/// fields of that start state (e.g. {"todayFarmed":false}, {"chests":[1,0,0]}).
/// </summary>
public static class QuestMethods
{
    private static readonly Dictionary<User, JsonObject> Bonus = new();
    private static readonly Dictionary<User, JsonObject> Quests = new();

    public static void Register(Dictionary<string, Func<Call, JsonNode>> m)
    {
        m["dailyBonus"] = c => State(Bonus, c.User, "dailyBonus", "GAME_SERVER_DAILY_BONUS").DeepClone();
        m["dailyQuest"] = c => State(Quests, c.User, "dailyQuest", "GAME_SERVER_DAILY_QUEST").DeepClone();

        // Today's cell of the period: its reward (dailyBonusReward by rewardId, for the player's
        // level) times its multiply; then today counts as farmed.
        m["dailyBonusFarm"] = c =>
        {
            var bonus = State(Bonus, c.User, "dailyBonus", "GAME_SERVER_DAILY_BONUS");
            if ((bool?)bonus["todayFarmed"] == true) return Rpc.Fail("T_ERROR_ALREADY_FARMED");
            var day = Data.Int(bonus, "farmCount");
            var period = Data.Objs(Data.Lib, "dailyBonus").FirstOrDefault(p => Data.Int(p, "id") == Data.Int(bonus, "periodId"));
            var cell = Data.Objs(period, "rewards").ElementAtOrDefault(day);
            var level = c.User.Get(6);
            var reward = Data.Objs(Data.Lib, "dailyBonusReward").FirstOrDefault(r =>
                Data.Int(r, "rewardId") == Data.Int(cell, "rewardId")
                && (r["levels"] as JsonArray ?? new JsonArray()).Any(l => (int)l! == level));
            var multiply = Data.Int(cell, "multiply", 1);
            var items = c.User.Give(Data.Objs(reward, "rewards").Select(r => new JsonObject
                { ["typeId"] = Data.Int(r, "typeId"), ["amount"] = Data.Int(r, "amount") * multiply }));
            bonus["farmCount"] = day + 1;
            bonus["todayFarmed"] = true;
            return new JsonObject
            {
                ["success"] = true, ["dailyBonus"] = bonus.DeepClone(), ["reward"] = new JsonObject { ["items"] = items },
            };
        };

        // The first ready chest (state 1) opens (state 2) and pays settings.dailyQuestRewards for the
        // player's level plus the state's own reward for that chest; the new state follows by push.
        m["dailyQuestFarm"] = c =>
        {
            var quests = State(Quests, c.User, "dailyQuest", "GAME_SERVER_DAILY_QUEST");
            var chests = quests["chests"]!.AsArray();
            var index = chests.Select(n => (int)n!).ToList().IndexOf(1);
            if (index < 0) return Rpc.Fail("T_ERROR_NO_CHEST");
            chests[index] = 2;
            var level = c.User.Get(6);
            var byLevel = Data.Objs(Data.Lib["settings"], "dailyQuestRewards")
                .FirstOrDefault(r => Data.Int(r, "min") <= level && Data.Int(r, "max") >= level);
            var rewards = (byLevel?["rewardsByChest"] as JsonArray)?[index] is JsonArray a ? a.OfType<JsonObject>().ToList() : new List<JsonObject>();
            if ((quests["rewards"] as JsonArray)?.ElementAtOrDefault(index) is JsonObject extra) rewards.Add(extra);
            var items = c.User.Give(rewards);
            var push = (JsonObject)quests.DeepClone();
            push["type"] = "dailyQuests";
            c.User.PushObject(push);
            return new JsonObject { ["success"] = true, ["reward"] = new JsonObject { ["items"] = items } };
        };
    }

    private static JsonObject State(Dictionary<User, JsonObject> states, User user, string reply, string env)
    {
        if (states.TryGetValue(user, out var state)) return state;
        state = Data.Read("replies/" + reply + ".json").AsObject();
        var extra = Environment.GetEnvironmentVariable(env);
        if (!string.IsNullOrEmpty(extra))
            foreach (var (key, value) in JsonNode.Parse(extra)!.AsObject())
                state[key] = value?.DeepClone();
        return states[user] = state;
    }
}
