/*
 * Closed box that does nothing on its own turn. Open removes it with a stun animation and records
 * it in statistics. It then either spawns its content prototype on its tile or shows its rewards.
 */
using coregame.engine.ctx;
using coregame.engine.effect;
using utils.SimpleJSON;

namespace coregame.engine.mapobject.impl {
public class Box : StaticItem {
    private Rewards _rewards;
    private int contentId;

    public override Chainable Turn(Context ctx) {
        return ctx.Renderer.Empty();
    }

    public Box(JSONNode config, JSONNode proto) : base(config, proto) {
        contentId = config["contentPrototypeId"].AsInt;
        _rewards = new Rewards(config["rewards"]);
        Steppable = false;
    }

    public Chainable Open(Context ctx) {
        var chain = Hide(ctx)
            .Then(ctx.Renderer.ShowEffect(new AniEffect("ani.stun"), Location));
        Location.RemoveObject(this);
        ctx.StatisticsManager.AddBox(Id);
        // A content id of zero means the box holds only rewards.
        if (contentId != 0) {
            // The content gets a null config, so a character inside takes over the box's rewards.
            var content = MapObject.FromJson(ctx.GetPrototype(contentId), (JSONNode) null);
            if (content is Character c) {
                c.SetRewards(_rewards);
            }

            content.MoveToLocation(Location);
            chain.Then(content.Show(ctx));
        }
        else {
            chain.Then(_rewards.ShowRewards(Location, ctx));
        }

        return chain;
    }

    public override MapObjectType GetMapObjectType() => MapObjectType.Box;
}
}
