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
                // The item worn there before goes back to stock.
                if ((int)slots[slot]! != 0) c.User.Add((int)slots[slot]!, 1);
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

        // Crafting merges pairs of one item into the item one level higher (same equip type, slot
        // and variant): each pair succeeds at the level's chance for gold, always for gems, and
        // costs the level's gold or gems. A copy sent with a heroId comes off that hero.
        m["heroItemUpgrade"] = c =>
        {
            var items = Data.Objs(c.Args, "items").ToList();
            var ruby = (string)c.Args["type"] == "ruby";
            var first = Data.LibItem(Data.Int(items.FirstOrDefault(), "id"));
            var level = Data.Int(first, "level");
            var row = Data.Objs(Data.Lib["settings"], "heroItemUpgrade").FirstOrDefault(r => Data.Int(r, "level") == level);
            var next = first == null ? null : Data.LibOfType("heroItem").FirstOrDefault(i => Data.Int(i, "level") == level + 1
                && Data.Int(i, "slot") == Data.Int(first, "slot") && Data.Int(i, "variantId") == Data.Int(first, "variantId")
                && (string)i["equipType"] == (string)first["equipType"]);
            var pairs = items.Sum(i => Data.Int(i, "amount")) / 2;
            if (row == null || next == null || pairs == 0
                || !c.User.Pay(new[] { Cost(ruby ? 2 : 3, (ruby ? Data.Int(row, "ruby") : Data.Int(row, "gold")) * pairs) }))
                return Rpc.Fail("T_ERROR_NOT_ENOUGH");
            foreach (var item in items)
            {
                var itemId = Data.Int(item, "id");
                var heroId = Data.Int(item, "heroId");
                if (heroId == 0)
                {
                    c.User.Add(itemId, -Data.Int(item, "amount"));
                    continue;
                }
                var slots = Slots(c.User, heroId);
                for (var i = 0; i < slots.Count; i++)
                    if ((int)slots[i]! == itemId) slots[i] = 0;
                c.User.Set(heroId, "slots", slots);
            }
            var chance = (double?)row["chance"] ?? 1;
            var crafted = ruby ? pairs : Enumerable.Range(0, pairs).Count(_ => Random.Shared.NextDouble() < chance);
            var result = new JsonArray();
            if (crafted > 0)
            {
                var nextId = Data.Int(next, "typeId");
                c.User.Add(nextId, crafted);
                result.Add(Cost(nextId, crafted));
            }
            return new JsonObject { ["crafted"] = result, ["broken"] = pairs - crafted };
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
