/*
 * Item that, on its turn, adds its type id to the inventory, leaves its tile and hides itself.
 */
using coregame.engine.ctx;
using utils.SimpleJSON;

namespace coregame.engine.mapobject.impl {
public class Collectable : StaticItem {
    public Collectable(JSONNode config, JSONNode proto) : base(config, proto) { }

    public override Chainable Turn(Context ctx) {
        ctx.Inventory.Put(TypeId);
        Location.RemoveObject(this);
        return Hide(ctx);
    }

    public override MapObjectType GetMapObjectType() => MapObjectType.Collectable;
}
}
