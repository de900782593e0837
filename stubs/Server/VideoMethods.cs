using System.Text.Json.Nodes;

namespace Server;

/// <summary>
/// Reward videos: each player starts with the counts of data/replies/rewardVideo.json. watchVideo
/// {type, extParam} spends one video of that type (success false when none is left); an energy
/// video gives 10 food; the new counts follow as a pushed {type:"videoReward"} object. The box of a
/// lootbox video is paid by the client's lootBoxFarm after it.
/// </summary>
public static class VideoMethods
{
    private const int EnergyFood = 10;

    public static void Register(Dictionary<string, Func<Call, JsonNode>> m)
    {
        m["rewardVideo"] = c => Counts(c.User).DeepClone();

        m["watchVideo"] = c =>
        {
            var counts = Counts(c.User);
            var type = (string)c.Args["type"] ?? "";
            var byType = counts["availableByType"]!.AsObject();
            if (Data.Int(byType, type) <= 0) return new JsonObject { ["success"] = false };
            byType[type] = Data.Int(byType, type) - 1;
            counts["availableFarmCount"] = Math.Max(0, Data.Int(counts, "availableFarmCount") - 1);
            if (type == "energy") c.User.Add(33, EnergyFood);
            var push = (JsonObject)counts.DeepClone();
            push["type"] = "videoReward";
            c.User.PushObject(push);
            return new JsonObject { ["success"] = true };
        };
    }

    private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<User, JsonObject> All = new();

    private static JsonObject Counts(User user) =>
        All.GetValue(user, _ => Data.Read("replies/rewardVideo.json").AsObject());
}
