/*
 * Boss activation trigger that fires once the hero and its owning object share the screen area.
 */
using coregame.engine.ctx;

namespace coregame.engine.mapobject.boss.activation {
public class CoreTriggerView : CoreTrigger {
    public CoreTriggerView(MapObject owner) : base(owner) { }

    public override bool IsFired(Context ctx) =>
        ctx.PathFinder.IsInsideScreenArea(ctx.Hero.Location, Owner.Location);
}
}
