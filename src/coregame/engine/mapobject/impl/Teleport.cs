/*
 * A tile that sends the hero to fixed target coordinates. It is active from the start when
 * requiredItem is 0, and otherwise turns active on the first Turn after the inventory holds that
 * item. Hero.Act calls Transfer when the hero steps on the tile; Transfer moves the hero in the
 * model at once and queues the animations.
 */
using coregame.engine.ctx;
using coregame.engine.effect;
using coregame.engine.tile;
using utils.SimpleJSON;

namespace coregame.engine.mapobject.impl
{
    public class Teleport : StaticItem
    {
        private int _requiredItem;
        private int _targetX;
        private int _targetY;
        private bool _onetime;
        public bool Active;

        public Teleport(JSONNode config, JSONNode proto) : base(config, proto)
        {
            _requiredItem = config["requiredItem"].AsInt;
            _targetX = config["target"].AsArray[0].AsInt;
            _targetY = config["target"].AsArray[1].AsInt;
            _onetime = config["onetime"].AsBool;

            Active = _requiredItem == 0;
        }

        public override Chainable Turn(Context ctx)
        {
            if (!Active && ctx.Inventory.GetAmount(_requiredItem) > 0)
            {
                Active = true;
                return ctx.Renderer.UpdateMapObject(this);
            }
            return ctx.Renderer.Empty();
        }

        public Chainable Transfer(Context ctx)
        {
            var target = ctx.GetTileOrNullAt(_targetX, _targetY);

            // The hero's location changes before any animation is queued; the chain below only
            // shows the jump.
            ctx.Hero.MoveToLocation(target);

            // Order: effect at the source, hero hidden, half-second wait, optional removal of a
            // one-time teleport, camera to the target, hero shown, fog opened with radius 1,
            // effect at the target.
            var result = ctx
                .Renderer.ShowEffect(new AniEffect("ani.stun"), Location)
                .Then(ctx.Hero.Hide(ctx))
                .Then(ctx.Renderer.Wait(0.5));

            // hide if onetime
            if (_onetime)
            {
                Location.RemoveObject(this);
                result.Then(Hide(ctx));
            }

            result
                .Then(ctx.Renderer.CameraMove(_targetX, _targetY))
                .Then(ctx.Hero.Show(ctx))
                .Then(ext.Action.OpenMap(target, 1, true))
                .Then(ctx.Renderer.ShowEffect(new AniEffect("ani.stun"), target));

            return result;
        }

        public override MapObjectType GetMapObjectType() =>
            MapObjectType.Teleport;
    }
}
