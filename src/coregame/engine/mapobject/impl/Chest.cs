/*
 * Chest that unlocks and becomes steppable once the inventory holds its key. It opens when the
 * hero stands on it and the mission manager accepts it, and then shows its rewards.
 */
using coregame.engine.ctx;
using coregame.engine.ext;
using utils.lang;
using utils.SimpleJSON;

namespace coregame.engine.mapobject.impl {
public class Chest : StaticItem {
    public bool Locked;
    private int _keyId;
    private Rewards _rewards;

    public override Chainable Turn(Context ctx) {
        var chain = ctx.Renderer.Empty();
        // Only the key's count is checked; the key stays in the inventory.
        if (Locked && ctx.Inventory.GetAmount(_keyId) > 0) {
            Locked = false;
            Steppable = true;
            MapManager.UpdateFlags(this);
            chain.Then(ctx.Renderer.UpdateMapObject(this));
        }

        var hero = ctx.Hero;
        if (hero.Location == Location && ctx.MissionManager.OfferMissionObject(ctx, TypeId)) {
            Location.RemoveObject(this);
            chain.Then(Hide(ctx))
                .Then(_rewards.ShowRewards(Location, ctx))
                .Then(ctx.KinoManager.OnDie(Id, ctx))
                    ;
        }

        return chain;
    }

    public Chest(JSONNode config, JSONNode proto) : base(config, proto) {
        _keyId = proto["keyPrototypeId"].AsInt;
        _rewards = new Rewards(config["rewards"]);
        // A key id of zero makes the chest unlocked from the start.
        Locked = _keyId != 0;
    }

    public override MapObjectType GetMapObjectType() => MapObjectType.Chest;
}
}
