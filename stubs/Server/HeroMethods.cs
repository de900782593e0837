using System.Text.Json.Nodes;

namespace Server;

/// <summary>
/// Heroes, their skills and equipment, collections and quests: each pays the library's cost from
/// the player's items, raises a level and answers result true (the state follows by push).
/// </summary>
public static class HeroMethods
{
    public static void Register(Dictionary<string, Func<Call, JsonNode>> m)
    {
        m["heroBuy"] = c =>
        {
            var id = c.Int("heroId");
            var lib = Data.LibItem(id);
            if (lib == null || c.User.Get(id, "level") > 0 || !c.User.Pay(Data.Objs(lib, "cost")))
                return Rpc.Fail("T_ERROR_NOT_ENOUGH");
            c.User.Set(id, "level", 1);
            c.User.Set(id, "tier", 1);
            c.User.Set(id, "xp", 0);
            c.User.Set(id, "slots", new JsonArray(0, 0, 0, 0));
            UnlockTierSkill(c.User, lib, 1);
            return Rpc.Ok();
        };

        m["heroUpgrade"] = c =>
        {
            var id = c.Int("heroId");
            var next = Data.Objs(Data.LibItem(id), "levels").FirstOrDefault(l => Data.Int(l, "level") == c.User.Get(id, "level") + 1);
            if (next == null || !c.User.Pay(new[] { Cost(16, Data.Int(next, "experience")) }))
                return Rpc.Fail("T_ERROR_NOT_ENOUGH");
            c.User.Set(id, "level", c.User.Get(id, "level") + 1);
            return Rpc.Ok();
        };

        m["heroTierUpgrade"] = c =>
        {
            var id = c.Int("heroId");
            var lib = Data.LibItem(id);
            var tier = c.User.Get(id, "tier") + 1;
            var next = Data.Objs(lib, "tiers").FirstOrDefault(t => Data.Int(t, "tierLevel") == tier);
            if (next == null || !c.User.Pay(Data.Objs(next, "upgradeCost")))
                return Rpc.Fail("T_ERROR_NOT_ENOUGH");
            c.User.Set(id, "tier", tier);
            UnlockTierSkill(c.User, lib, tier);
            return Rpc.Ok();
        };

        m["heroSkillUpgrade"] = c =>
        {
            var id = c.Int("skillId");
            var offset = (Data.Int(Data.LibItem(id), "heroTier", 1) - 1) * 5;
            var level = c.User.Get(id, "level") + offset + 1;
            var costs = Data.Objs(Data.Lib, "heroSkillLevel").FirstOrDefault(l => Data.Int(l, "level") == level);
            if (costs == null || !c.User.Pay(new[] { Cost(3, Data.Int(costs, "goldCost")), Cost(16, Data.Int(costs, "expCost")) }))
                return Rpc.Fail("T_ERROR_NOT_ENOUGH");
            c.User.Set(id, "level", c.User.Get(id, "level") + 1);
            return Rpc.Ok();
        };

        m["collectionUpgrade"] = c =>
        {
            var id = c.Int("typeId");
            var next = Data.Objs(Data.LibItem(id), "levels").FirstOrDefault(l => Data.Int(l, "level") == c.User.Get(id, "level") + 1);
            if (next == null || !c.User.Pay(Data.Objs(next, "cost")))
                return Rpc.Fail("T_ERROR_NOT_ENOUGH");
            c.User.Set(id, "level", c.User.Get(id, "level") + 1);
            return Rpc.Ok();
        };

        m["questComplete"] = c =>
        {
            // Only a quest whose reward is ready (state 3) completes (state 4); the player's
            // level (item 6) rises with it.
            var id = c.Int("typeId");
            if (c.User.Get(id, "state") != 3) return Rpc.Fail("T_ERROR_QUEST_NOT_READY");
            c.User.Set(id, "state", 4);
            c.User.Give(Data.Objs(Data.LibItem(id), "rewards").Select(r => new JsonObject { ["typeId"] = Data.Int(r, "typeId"), ["amount"] = Data.Int(r, "max") }));
            c.User.Add(6, 1);
            return Rpc.Ok();
        };

        m["heroItemEquip"] = c =>
        {
            var heroId = c.Int("heroId");
            var slots = Slots(c.User, heroId);
            foreach (var itemId in c.Args["items"]!.AsArray().Select(n => (int)n!))
            {
                var slot = Data.Int(Data.LibItem(itemId), "slot");
                if (c.User.Get(itemId) < 1 || slot < 0 || slot >= slots.Count) continue;
                slots[slot] = itemId;
                c.User.Add(itemId, -1);
            }
            c.User.Set(heroId, "slots", slots);
            return Rpc.Ok();
        };

        m["heroItemUnEquip"] = c =>
        {
            var heroId = c.Int("heroId");
            var itemId = c.Int("itemId");
            var slots = Slots(c.User, heroId);
            for (var i = 0; i < slots.Count; i++)
            {
                if ((int)slots[i]! != itemId) continue;
                slots[i] = 0;
                c.User.Add(itemId, 1);
            }
            c.User.Set(heroId, "slots", slots);
            return Rpc.Ok();
        };

        // Crafting takes the items it is given and makes nothing: no recipe data here.
        m["heroItemUpgrade"] = c =>
        {
            foreach (var item in Data.Objs(c.Args, "items"))
                c.User.Add(Data.Int(item, "id"), -Data.Int(item, "amount"));
            return new JsonObject { ["crafted"] = new JsonArray(), ["broken"] = 0 };
        };
    }

    private static JsonObject Cost(int typeId, int amount) => new() { ["typeId"] = typeId, ["amount"] = amount };

    private static JsonArray Slots(User user, int heroId) =>
        user.Item(heroId)["slots"] is JsonArray a ? (JsonArray)a.DeepClone() : new JsonArray(0, 0, 0, 0);

    /// <summary>The skill that a tier brings starts at level 1.</summary>
    private static void UnlockTierSkill(User user, JsonObject hero, int tier)
    {
        var t = Data.Objs(hero, "tiers").FirstOrDefault(x => Data.Int(x, "tierLevel") == tier);
        var skillId = Data.Int(t, "skillId");
        if (skillId != 0 && user.Get(skillId, "level") == 0) user.Set(skillId, "level", 1);
    }
}
