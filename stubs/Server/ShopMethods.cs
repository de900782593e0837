using System.Text.Json.Nodes;

namespace Server;

/// <summary>
/// Buying and farming: the cost comes from the library (shop lots, settings' buy-cost lots), the
/// rewards from the library or from data/replies/<name>.json; the state follows by push.
/// Real-money payments are taken only with a store transaction.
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
            // A gem box costs data.rubyCost gems; it pays its first reward set.
            var box = Data.Objs(Data.Lib, "lootBox").FirstOrDefault(b => Data.Int(b, "typeId") == c.Int("typeId"));
            var cost = (string)box?["type"] == "ruby" ? new[] { new JsonObject { ["typeId"] = 2, ["amount"] = Data.Int(box["data"], "rubyCost") } } : Array.Empty<JsonObject>();
            if (box == null || !c.User.Pay(cost)) return Rpc.Fail("T_ERROR_NOT_ENOUGH");
            c.User.PushObject(new JsonObject { ["type"] = "lootBoxState", ["lootBoxList"] = Data.Read("replies/lootBoxGet.json")["lootBoxList"]!.DeepClone() });
            // rewards holds groups {reward:[{typeId, amount}]}; the first group pays out.
            return new JsonObject { ["rewards"] = c.User.Give(Data.Objs(Data.Objs(box, "rewards").FirstOrDefault(), "reward")) };
        };

        m["buyPromoEvent"] = c =>
        {
            var promo = Data.Objs(Data.Lib, "promoEvent").FirstOrDefault(p => Data.Int(p, "typeId") == c.Int("typeId"));
            if (promo == null || !c.User.Pay(Data.Objs(promo, "cost"))) return Rpc.Fail("T_ERROR_NOT_ENOUGH");
            return new JsonObject { ["success"] = true, ["rewards"] = c.User.Give(Data.Objs(promo, "rewards")) };
        };

        // A payment with a store transaction (only a purchase a test lets through has one) gives the
        // offer's multipliedAmount gems; without one nothing is paid.
        m["processPayment"] = c =>
        {
            var storeId = (string)c.Args["metaData"]?["storeId"];
            var offer = Data.Objs(Data.Read("replies/getBillings.json"), "billings").FirstOrDefault(b => (string)b["storeId"] == storeId);
            if (offer == null || string.IsNullOrEmpty((string)c.Args["transactionId"]))
                return new JsonObject { ["result"] = false, ["error"] = "not paid", ["reward"] = new JsonObject { ["items"] = new JsonArray() } };
            var items = c.User.Give(new[] { new JsonObject { ["typeId"] = 2, ["amount"] = Data.Int(offer, "multipliedAmount") } });
            return new JsonObject { ["result"] = true, ["reward"] = new JsonObject { ["items"] = items } };
        };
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
}
