using System.Text.Json.Nodes;

namespace Server;

/// <summary>
/// Buying and farming: the cost comes from the library (shop lots, settings' buy-cost lots), the
/// rewards from the library or from data/replies/<name>.json; the state follows by push.
/// Real-money payments are never taken.
/// </summary>
public static class ShopMethods
{
    public static void Register(Dictionary<string, Func<Call, JsonNode>> m)
    {
        m["shopBuy"] = c =>
        {
            var lib = Data.LibItem(c.Int("typeId"));
            var cost = lib?["lotCost"] as JsonObject;
            if (lib == null || !c.User.Pay(cost == null ? Array.Empty<JsonObject>() : new[] { cost }))
                return Rpc.Fail("T_ERROR_NOT_ENOUGH");
            if (lib["resultReward"] is JsonObject reward) c.User.Give(new[] { reward });
            return Rpc.Ok();
        };

        m["foodBuy"] = c => BuyLot(c, "foodBuyCost", "foodAmount", 33);
        m["goldBuy"] = c => BuyLot(c, "goldBuyCost", "goldAmount", 3);
        m["arenaTokenBuy"] = c => BuyLot(c, "arenaTokenBuyCost", "tokenAmount", 1428);

        m["lootBoxFarm"] = c =>
        {
            var box = Data.Objs(Data.Lib, "lootBox").FirstOrDefault(b => Data.Int(b, "typeId") == c.Int("typeId"));
            // rewards holds groups {reward:[{typeId, amount}]}; the first group pays out.
            return new JsonObject { ["rewards"] = c.User.Give(Data.Objs(Data.Objs(box, "rewards").FirstOrDefault(), "reward")) };
        };

        m["buyPromoEvent"] = c =>
        {
            var promo = Data.Objs(Data.Lib, "promoEvent").FirstOrDefault(p => Data.Int(p, "typeId") == c.Int("typeId"));
            if (promo == null || !c.User.Pay(Data.Objs(promo, "cost"))) return Rpc.Fail("T_ERROR_NOT_ENOUGH");
            return new JsonObject { ["success"] = true, ["rewards"] = c.User.Give(Data.Objs(promo, "rewards")) };
        };

        m["dailyBonusFarm"] = c => Farm(c, "dailyBonusFarm");
        m["dailyQuestFarm"] = c => Farm(c, "dailyQuestFarm");

        m["processPayment"] = c => new JsonObject { ["result"] = false, ["error"] = "not paid", ["reward"] = new JsonObject { ["items"] = new JsonArray() } };
    }

    /// <summary>The lot of settings.<name>.lots whose amount field equals the asked amount.</summary>
    private static JsonNode BuyLot(Call c, string name, string amountKey, int typeId)
    {
        var amount = c.Int("amount");
        var lot = Data.Objs(Data.Lib["settings"]?[name], "lots").FirstOrDefault(l => Data.Int(l, amountKey) == amount);
        if (lot == null || !c.User.Pay(Data.Objs(lot, "cost"))) return Rpc.Fail("T_ERROR_NOT_ENOUGH");
        c.User.Add(typeId, amount);
        return Rpc.Ok();
    }

    /// <summary>A fixed reply from data/replies/, whose reward.items the player gets.</summary>
    private static JsonNode Farm(Call c, string name)
    {
        var reply = Data.Read("replies/" + name + ".json");
        c.User.Give(Data.Objs(reply["reward"], "items"));
        return reply;
    }
}
