/*
 * A static item the hero picks up by standing on it, but only when the mission manager accepts its
 * TypeId. On acceptance it leaves its tile, hides and fires the die hook with its Id; otherwise it
 * stays and nothing is queued.
 */
using coregame.engine.ctx;
using utils.SimpleJSON;

namespace coregame.engine.mapobject.impl
{
    public class MissionItem : StaticItem
    {
        public MissionItem(JSONNode config, JSONNode proto) : base(config, proto) {}

        public override Chainable Turn(Context ctx)
        {
            Hero hero = ctx.Hero;
            if (hero.Location == Location)
            {
                if (ctx.MissionManager.OfferMissionObject(ctx, TypeId))
                {
                    Location.RemoveObject(this);
                    return Hide(ctx).Then(ctx.KinoManager.OnDie(Id, ctx));
                }
            }
            return ctx.Renderer.Empty();
        }

        public override MapObjectType GetMapObjectType() =>
            MapObjectType.MissionItem;
    }
}
